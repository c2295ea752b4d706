/*
 * Renders the HR section's side navigation: a div whose class combines "PDM-SubNavBar" with the
 * caller's StateCssClass, holding a DevExpress accordion with three items. Each item has a fixed
 * NavigateUrl and a localized label, so only the labels change with the culture. Selection and URL
 * matching are set on the accordion through numeric enum values.
 */
using System.Timers;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
namespace DorlaBex.Shared.Components.HR;
public class HRSubNavBar : ComponentBase
{
	[Inject]
	private NavigationManager NavigationManager { get; set; } = null!;
	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = null!;
	/// <summary>
	/// Appended after one space; e.g. "collapsed" gives the class "PDM-SubNavBar collapsed", and
	/// null gives "PDM-SubNavBar " with a trailing space.
	/// </summary>
	[Parameter] public string StateCssClass { get; set; }
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "PDM-SubNavBar " + StateCssClass);
		__builder.OpenComponent<DevExpress.Blazor.DxAccordion>(2);
		__builder.AddComponentParameter(3, "SelectionMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.NavigationSelectionMode>((DevExpress.Blazor.NavigationSelectionMode)1));
		__builder.AddComponentParameter(4, "UrlMatchMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.NavigationUrlMatchMode>((DevExpress.Blazor.NavigationUrlMatchMode)3));
		// Items is a render fragment, so the three accordion items are built when the accordion
		// renders this fragment, not as direct frames of this component.
		__builder.AddAttribute(5, "Items", new Microsoft.AspNetCore.Components.RenderFragment(__builder2 =>
		{
			__builder2.OpenComponent<DevExpress.Blazor.DxAccordionItem>(6);
			__builder2.AddComponentParameter(7, "CssClass", (object)"PDM-SubNavBar-Button");
			// The three items differ only in NavigateUrl and localizer key; adding a page means
			// adding one more open/close block with its own new sequence numbers.
			__builder2.AddComponentParameter(8, "NavigateUrl", (object)"\\hr\\overview");
			__builder2.AddComponentParameter(9, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["Overview"]));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(10, "\r\n\t\t\t");
			__builder2.OpenComponent<DevExpress.Blazor.DxAccordionItem>(11);
			__builder2.AddComponentParameter(12, "CssClass", (object)"PDM-SubNavBar-Button");
			__builder2.AddComponentParameter(13, "NavigateUrl", (object)"\\hr\\hourrates");
			__builder2.AddComponentParameter(14, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["Hourrates"]));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(15, "\r\n\t\t\t");
			__builder2.OpenComponent<DevExpress.Blazor.DxAccordionItem>(16);
			__builder2.AddComponentParameter(17, "CssClass", (object)"PDM-SubNavBar-Button");
			__builder2.AddComponentParameter(18, "NavigateUrl", (object)"\\hr\\houradministration");
			__builder2.AddComponentParameter(19, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["Houradministration"]));
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
	}
	private DxAccordion MyAccordion;
}

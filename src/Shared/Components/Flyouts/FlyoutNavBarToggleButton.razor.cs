/*
 * Wraps a DevExpress button that shows a left or right chevron and passes its clicks to the
 * parent's OnToggleClick callback. Styling, width and render style come from parameters, and the
 * CSS class gets a local style class appended whenever parameters are set.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Flyouts;
public class FlyoutNavBarToggleButton : ComponentBase
{
	#pragma warning disable 1591
	[Inject]
	private  IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } =null!;
	#pragma warning restore 1591
	[Parameter]
	public EventCallback<MouseEventArgs> OnToggleClick { get; set; }
	[Parameter]
	public string FlyoutNavBarWidth { get; set; }
	/// <summary>
	/// Only chooses the chevron direction; the component never changes this value itself.
	/// </summary>
	[Parameter]
	public bool IsSubNavBarExpanded { get; set; }
	[Parameter]
	public string CssClassParam { get; set; }
	[Parameter]
	public DevExpress.Blazor.ButtonRenderStyle RenderStyleParam { get; set; }

	[Parameter]
	public DevExpress.Blazor.ButtonRenderStyleMode RenderStyleModeParam { get; set; }
		protected override async Task OnParametersSetAsync()
		{
			// Appends to whatever the parent passed, e.g. "nav-btn" becomes "nav-btn
			// FlyoutNavBarToggleButton-local-style"; a null value yields the suffix alone with its
			// leading space.
			CssClassParam += " FlyoutNavBarToggleButton-local-style";
		}
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<DevExpress.Blazor.DxButton>(0);
		__builder.AddComponentParameter(1, "CssClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(CssClassParam));
		__builder.AddComponentParameter(2, "onclick", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, OnToggleClick));
		__builder.AddComponentParameter(3, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(RenderStyleParam));
		__builder.AddComponentParameter(4, "RenderStyleMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyleMode>(RenderStyleModeParam));
		// Passed as the raw string from the parent, with no unit or default added.
		__builder.AddComponentParameter(5, "Width", (object)FlyoutNavBarWidth);
		__builder.AddAttribute(6, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.RenderFragment>(context => __builder2 =>
		{
			__builder2.OpenElement(7, "span");
			// Expanded gives "oi oi-chevron-left" and collapsed gives "oi oi-chevron-right"; this
			// is the only place IsSubNavBarExpanded is read.
			__builder2.AddAttribute(8, "class", "oi " + (IsSubNavBarExpanded ? "oi-chevron-left" : "oi-chevron-right"));
			__builder2.CloseElement();
		}));
		__builder.CloseComponent();
	}
}

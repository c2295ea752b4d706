/*
 * Shows a DevExpress flyout titled with the localized "All Folders" text, holding a fixed block of
 * folder entries. The parent supplies whether it is open and two target strings that are passed
 * straight to DxFlyout as PositionTarget and RestrictionTarget. When the flyout reports a change
 * of its open state, the new value is written into b_isToggleOpen on this component only; nothing
 * is raised back to the parent. Size is fixed at 200px wide by 450px high.
 */
using System;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Flyouts;
public class FlyoutAllFolders : ComponentBase
{
	/// <summary>
	/// Open state as last set either by the parent or by the flyout's IsOpenChanged callback.
	/// </summary>
	private bool _b_isToggleOpen;
	[Parameter]
	public bool b_isToggleOpen
	{
		get {
			return _b_isToggleOpen;
		}
		set {
			_b_isToggleOpen = value;
		}
	}
	/// <summary>
	/// Holds null until the parent sets s_RestrictionTarget, and is then passed unchanged to the
	/// flyout.
	/// </summary>
	private string _s_RestrictionTarget;
	[Parameter]
	public string s_RestrictionTarget
	{
		get {
			return _s_RestrictionTarget;
		}
		set {
			_s_RestrictionTarget = value;
		}
	}

	private string _s_PositionTarget;
	[Parameter]
	public string s_PositionTarget
	{
		get {
			return _s_PositionTarget;
		}
		set {
			_s_PositionTarget = value;
		}
	}
	#pragma warning disable 1591
	[Inject]
	private  IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } =null!;
	#pragma warning restore 1591

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<DevExpress.Blazor.DxFlyout>(0);
		__builder.AddComponentParameter(1, "CloseMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.FlyoutCloseMode>((DevExpress.Blazor.FlyoutCloseMode)1));
		__builder.AddComponentParameter(2, "FitToRestriction", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.AddComponentParameter(3, "HeaderCssClass", (object)"header-style");
		__builder.AddComponentParameter(4, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["All Folders"]));
		__builder.AddComponentParameter(5, "HeaderVisible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(6, "Height", (object)"450px");
		__builder.AddComponentParameter(7, "Position", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.FlyoutPosition>((DevExpress.Blazor.FlyoutPosition)8));
		__builder.AddComponentParameter(8, "PositionTarget", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(s_PositionTarget));
		// Set to true so that clicks on the position target element do not close the flyout.
		__builder.AddComponentParameter(9, "PreventCloseOnPositionTargetClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(10, "RenderStyle", ButtonRenderStyle.Info);
		__builder.AddComponentParameter(11, "RestrictionTarget", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(s_RestrictionTarget));
		__builder.AddComponentParameter(12, "Width", (object)"200px");
		__builder.AddComponentParameter(13, "IsOpen", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(b_isToggleOpen));
		// The lambda stores the flyout's reported state in this component, and because this
		// component is the callback's receiver it re-renders afterwards, sending the stored value
		// back as IsOpen.
		__builder.AddComponentParameter(14, "IsOpenChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, (Action<bool>) (( /*value*/ __value) => b_isToggleOpen = __value), b_isToggleOpen))));
		__builder.AddAttribute(15, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(__builder2 =>
		{
			// The body is fixed markup; it uses no parameter or localized text.
			__builder2.AddMarkupContent(16, "<div>\r\n\t\t\tOrdner 1\r\n\t\t\t<br> Ordner 2\r\n\t\t\t<br>\r\n\t\t\t<a href> Ordner 3</a></div>");
		}));
		__builder.CloseComponent();
	}
}

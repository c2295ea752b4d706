/*
 * Displays a DevExpress flyout whose header is the localized "Last 10 Projects" text and whose
 * body is fixed markup. The parent controls opening through b_isToggleOpen and anchors the flyout
 * through the s_PositionTarget and s_RestrictionTarget strings, which go to DxFlyout untouched. A
 * state change reported by the flyout is stored back into b_isToggleOpen here and not passed on.
 * Apart from the header and body, its settings match the All Folders and Favorites flyout
 * components.
 */
using System;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Flyouts;
public class FlyoutLast10Projects : ComponentBase
{
	/// <summary>
	/// Current open state: the parent's value on each parameter set, or the flyout's last reported
	/// value after it changes.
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
	/// If the parent leaves this unset, null is passed to the flyout as RestrictionTarget.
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
		__builder.AddComponentParameter(4, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["Last 10 Projects"]));
		__builder.AddComponentParameter(5, "HeaderVisible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(6, "Height", (object)"450px");
		__builder.AddComponentParameter(7, "Position", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.FlyoutPosition>((DevExpress.Blazor.FlyoutPosition)8));
		__builder.AddComponentParameter(8, "PositionTarget", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(s_PositionTarget));
		// True, so a click on the element named by s_PositionTarget does not close the flyout.
		__builder.AddComponentParameter(9, "PreventCloseOnPositionTargetClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(10, "RenderStyle", ButtonRenderStyle.Info);
		__builder.AddComponentParameter(11, "RestrictionTarget", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(s_RestrictionTarget));
		// Fixed width and height; neither depends on the content below.
		__builder.AddComponentParameter(12, "Width", (object)"200px");
		__builder.AddComponentParameter(13, "IsOpen", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(b_isToggleOpen));
		// The stored value feeds the IsOpen parameter above on the re-render that this component,
		// as the callback's receiver, gets after each change.
		__builder.AddComponentParameter(14, "IsOpenChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, (Action<bool>) (( /*value*/ __value) => b_isToggleOpen = __value), b_isToggleOpen))));
		__builder.AddAttribute(15, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(__builder2 =>
		{
			// Static entries; no parameter, item list or localized string is used in this body.
			__builder2.AddMarkupContent(16, "<div>\r\n\t\t\t2021-487\r\n\t\t\t<br> Last10Projects 2\r\n\t\t\t<br>\r\n\t\t\t<a href> Last10Projects 3</a></div>");
		}));
		__builder.CloseComponent();
	}
}

/*
 * Renders a DevExpress flyout headed by the localized "Favorites" string, with a fixed list as its
 * body. Three parameters drive it: b_isToggleOpen becomes the flyout's IsOpen, and
 * s_PositionTarget and s_RestrictionTarget are handed to DxFlyout without change. The flyout's
 * IsOpenChanged is bound back to b_isToggleOpen, so a close from inside the flyout updates this
 * component's copy of the state but raises no callback to the parent. Width 200px and height 450px
 * are constants.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.CSharp.RuntimeBinder;
using DevExpress.Blazor;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Flyouts;
public class FlyoutFavorites : ComponentBase
{
	/// <summary>
	/// Backing field for b_isToggleOpen; it is written both by parameter assignment from the parent
	/// and by the flyout's change callback.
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

	/// <summary>
	/// Null until the parent supplies s_PositionTarget; the value is not checked before it reaches
	/// the flyout.
	/// </summary>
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
		// CloseMode and Position are given as numeric enum values, the same ones the All Folders
		// and Last 10 Projects flyouts use.
		__builder.AddComponentParameter(1, "CloseMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.FlyoutCloseMode>((DevExpress.Blazor.FlyoutCloseMode)1));
		__builder.AddComponentParameter(2, "FitToRestriction", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.AddComponentParameter(3, "HeaderCssClass", (object)"header-style");
		// The header text comes from the localizer with the key "Favorites", so it follows the
		// current culture's resources.
		__builder.AddComponentParameter(4, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["Favorites"]));
		__builder.AddComponentParameter(5, "HeaderVisible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(6, "Height", (object)"450px");
		__builder.AddComponentParameter(7, "Position", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.FlyoutPosition>((DevExpress.Blazor.FlyoutPosition)8));
		__builder.AddComponentParameter(8, "PositionTarget", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(s_PositionTarget));
		__builder.AddComponentParameter(9, "PreventCloseOnPositionTargetClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(10, "RenderStyle", ButtonRenderStyle.Info);
		__builder.AddComponentParameter(11, "RestrictionTarget", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(s_RestrictionTarget));
		__builder.AddComponentParameter(12, "Width", (object)"200px");
		__builder.AddComponentParameter(13, "IsOpen", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(b_isToggleOpen));
		// Built with this component as receiver: after the lambda stores the new open state, the
		// component re-renders and passes that state back to the flyout as IsOpen.
		__builder.AddComponentParameter(14, "IsOpenChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, (Action<bool>) (( /*value*/ __value) => b_isToggleOpen = __value), b_isToggleOpen))));
		__builder.AddAttribute(15, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(__builder2 =>
		{
			// Fixed markup only; nothing in the body depends on state or parameters.
			__builder2.AddMarkupContent(16, "<div>\r\n\t\t\tTest1\r\n\t\t\t<br> Test 2\r\n\t\t\t<br>\r\n\t\t\t<a href>Test 3</a></div>");
		}));
		__builder.CloseComponent();
	}
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components;

// Local Class: This represents a menu toggler component used to toggle the visibility of a menu.
public class MenuToggler : ComponentBase
{
	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = null!;

	[Inject]
	private IJSRuntime JsRuntime { get; set; } = null!;

	// Var: Menu items to display in the menu toggler component.
	[Parameter]
	public required List<MenuItem> MenuItems { get; set; }

	// Var: Indicates whether the menu is visible or not.
	private bool _isMenuVisible;

	// Var: Unique identifier for the menu component in the DOM.
	private string _id = Guid.NewGuid().ToString();

	[JSInvokable("Menu.OpenMenu")]
	public async Task OpenMenu()
	{
		// The script opens the menu by its DOM id. The flag is set after the call and is sent to
		// Menu on the next render, which this handler's click event brings about.
		await JsRuntime.InvokeVoidAsync("openMenu", _id);
		_isMenuVisible = true;
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-menu-wrapper");

		builder.OpenComponent<DevExpress.Blazor.DxButton>(2);
		builder.AddComponentParameter(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OpenMenu));
		builder.AddComponentParameter(4, "Cssclass", "pdm-icon-only-btn pdm-menu-toggler");
		builder.AddComponentParameter(5, "IconCssClass", "ph-thin ph-dots-three");
		builder.CloseComponent();

		builder.AddMarkupContent(6, "\r\n\r\n\t");

		builder.OpenComponent<Menu>(7);
		builder.AddComponentParameter(8, "Id", _id);
		builder.AddComponentParameter(9, "Items", MenuItems);
		builder.AddComponentParameter(10, "IsVisible", _isMenuVisible);
		// Menu reports its closing back through this callback, so the flag stays in step and the
		// next open re-renders with true.
		builder.AddComponentParameter(11, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => _isMenuVisible = value));
		builder.CloseComponent();

		builder.CloseElement();
	}
}

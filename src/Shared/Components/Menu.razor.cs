/*
 * Renders a popup list of menu items whose visibility shows only in the data-visible attribute, so
 * styling decides whether the menu appears. After the first render it registers its element id and
 * a .NET reference with script, so script can call CloseMenu. CloseMenu reports the change through
 * IsVisibleChanged. DisposeAsync removes the listener and releases the reference, but only if
 * registration got as far as creating it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components;

// Local Class: This represents a menu component used to display a list of menu items and handle menu visibility.
public class Menu : ComponentBase, IAsyncDisposable
{
	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = null!;

	[Inject]
	private IJSRuntime JsRuntime { get; set; } = null!;

	// Var: Menu items.
	[Parameter]
	public required List<MenuItem> Items { get; set; }

	// Var: Indicates whether the menu is visible.
	[Parameter]
	public required bool IsVisible { get; set; }

	// Var: Callback that is invoked when the visibility of the menu changes.
	[Parameter]
	public EventCallback<bool> IsVisibleChanged { get; set; }

	// Var: Represents the unique identifier of the menu.
	[Parameter]
	public string Id { get; set; } = null!;

	// Var: Reference to the menu element in the HTML document.
	private ElementReference MenuRef { get; set; }

	/// <summary>
	/// Created on the first render. DisposeAsync uses its presence as a sign that the script
	/// listener was registered.
	/// </summary>
	private DotNetObjectReference<Menu> objectReference { get; set; } = null!;

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			objectReference = DotNetObjectReference.Create(this);
			// Id must already be set, because script finds the element by the id that
			// BuildRenderTree writes to the outer div.
			await JsRuntime.InvokeVoidAsync("registerMenuCloseEventListener", Id, objectReference);
		}
		await base.OnAfterRenderAsync(firstRender);
	}

	public async ValueTask DisposeAsync()
	{
		// If no render happened, nothing was registered, so both the script call and the Dispose
		// are skipped.
		if (objectReference is not null)
		{
			await JsRuntime.InvokeVoidAsync("removeMenuCloseEventListener", Id);
			objectReference.Dispose();
		}
	}

	/// <summary>
	/// Script calls this by the identifier "Menu.CloseMenu". It updates the local flag, notifies
	/// the parent so it can store the new value, and re-renders so data-visible changes at once.
	/// </summary>
	[JSInvokable("Menu.CloseMenu")]
	public void CloseMenu()
	{
		IsVisible = false;
		IsVisibleChanged.InvokeAsync(false);
		StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-menu");
		builder.AddAttribute(2, "data-visible", IsVisible.ConvertToCssString());
		builder.AddAttribute(3, "id", Id);
		// Keeps a reference to the outer div in MenuRef.
		builder.AddElementReferenceCapture(4, value => MenuRef = value);

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "pdm-menu-list");

		foreach (var item in Items)
		{
			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "pdm-menu-item");
			builder.AddAttribute(9, "data-type", item.Type.ConvertToCssString());
			// Each click runs that item's OnClick if it is set. Items without one render but do
			// nothing.
			builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => item.OnClick?.Invoke()));

			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "pdm-menu-item-icon");
			builder.OpenElement(13, "i");
			// The icon class is formed by prefixing the item's Icon value with "ph-", next to
			// "ph-thin".
			builder.AddAttribute(14, "class", "ph-thin ph-" + item.Icon);
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(15, "\r\n\r\n\t\t\t\t");

			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "class", "pdm-menu-item-text");
			// Item titles are resource keys, not display text.
			builder.AddContent(18, Localizer[item.Title].Value);
			builder.CloseElement();

			builder.CloseElement();
		}

		builder.CloseElement();
		builder.CloseElement();
	}
}

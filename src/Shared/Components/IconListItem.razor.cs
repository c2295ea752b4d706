using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components;

// Local Class: Represents a simple component that displays an icon and a text label in the UI.
public class IconListItem : ComponentBase
{
	// Var: Reference to the localization service.
	[Inject]
	IStringLocalizer<Resource> Localizer { get; set; } = null!;

	// Var: Name of the icon.
	[Parameter]
	public string IconName { get; set; } = "";

	// Var: Image source URL for the icon used in the IconListItem component.
	[Parameter]
	public string? IconImageSrc { get; set; }

	// Var: Represents the callback event triggered when the IconListItem component is clicked.
	[Parameter]
	public EventCallback Click { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-icon-item");
		// Click is forwarded as is; when no callback is set, a click does nothing.
		builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));

		builder.OpenElement(3, "img");
		builder.AddAttribute(4, "alt", IconName);
		builder.AddAttribute(5, "class", "pdm-icon-image");
		// With IconImageSrc null, the image has no src and only the alt text, IconName, stands in
		// for it.
		builder.AddAttribute(6, "src", IconImageSrc);
		builder.CloseElement();

		builder.AddMarkupContent(7, "\r\n\r\n\t");

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "pdm-icon-name-container");
		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "pdm-icon-name");
		builder.AddContent(12, IconName);
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
	}
}

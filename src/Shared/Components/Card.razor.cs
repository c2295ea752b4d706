/*
 * Lays out a card as fixed nested divs: a header, then a body holding title, subtitle and the free
 * body content, then an optional footer. The header, title and subtitle wrappers are emitted even
 * when their fragments are null, while the footer wrapper appears only when CardFooter is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Shared.Components
{
	public class Card : ComponentBase
	{
		[Inject]
		private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

		[Parameter]
		public string CardHeight { get; set; } = "15rem";

		[Parameter]
		public RenderFragment CardHeader { get; set; }

		[Parameter]
		public RenderFragment CardBody { get; set; }

		[Parameter]
		public RenderFragment CardFooter { get; set; }

		[Parameter]
		public RenderFragment CardTitle { get; set; }

		[Parameter]
		public RenderFragment CardSubtitle { get; set; }

		[Parameter]
		public EventCallback Click { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-card");
			// The handler sits on the outer div, so a click anywhere in the card, header and
			// footer included, invokes Click.
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
			// CardHeight goes unchecked into a CSS custom property; the default yields
			// "--pdm-card-height: 15rem".
			builder.AddAttribute(3, "style", "--pdm-card-height: " + CardHeight);

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "pdm-card-header");
			builder.AddContent(6, CardHeader);
			builder.CloseElement();

			builder.AddMarkupContent(7, "\r\n\r\n\t");

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "pdm-card-body");

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "pdm-card-title");
			builder.AddContent(12, CardTitle);
			builder.CloseElement();

			builder.AddMarkupContent(13, "\r\n\r\n\t\t");

			builder.OpenElement(14, "div");
			builder.AddAttribute(15, "class", "pdm-card-subtitle");
			builder.AddContent(16, CardSubtitle);
			builder.CloseElement();

			builder.AddMarkupContent(17, "\r\n\r\n\t\t");

			builder.AddContent(18, CardBody);
			builder.CloseElement();

			// Sequence numbers 19 to 21 stay fixed whether or not this branch runs, so the diff
			// can match the footer across renders.
			if (CardFooter != null)
			{
				builder.OpenElement(19, "div");
				builder.AddAttribute(20, "class", "pdm-card-footer");
				builder.AddContent(21, CardFooter);
				builder.CloseElement();
			}

			builder.CloseElement();
		}
	}
}

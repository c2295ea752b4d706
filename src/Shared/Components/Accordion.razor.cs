/*
 * Renders a clickable header row with a caret icon above a body section, and flips IsExpanded each
 * time the header is clicked. The state shows only in the caret class and the body's data-expanded
 * attribute; the body content is rendered in both states. Because IsExpanded is also a parameter,
 * a parent re-render that supplies it resets the toggled value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Extensions;
using System.Linq.Expressions;

namespace DorlaBex.Shared.Components
{
	public class Accordion : ComponentBase
	{
		[Inject]
		private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

		[Parameter]
		public bool IsExpanded { get; set; } = false;

		[Parameter]
		public RenderFragment AccordionHeader { get; set; }

		[Parameter]
		public RenderFragment AccordionBody { get; set; }

		private void OnToggleAccordion()
		{
			IsExpanded = !IsExpanded;
			StateHasChanged();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-accordion");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "pdm-accordion-header");
			builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnToggleAccordion));

			builder.OpenElement(5, "div");
			builder.AddContent(6, AccordionHeader);
			builder.CloseElement();

			builder.AddMarkupContent(7, "\r\n\r\n\t\t");

			builder.OpenElement(8, "i");
			// The caret points up while expanded and down while collapsed, e.g. "ph-thin
			// ph-caret-up".
			builder.AddAttribute(9, "class", "ph-thin " + (IsExpanded ? "ph-caret-up" : "ph-caret-down"));
			builder.CloseElement();

			builder.CloseElement();

			builder.AddMarkupContent(10, "\r\n\r\n\t");

			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "pdm-accordion-body");
			builder.AddAttribute(13, "data-expanded", IsExpanded.ConvertToCssString());
			builder.AddContent(14, AccordionBody);
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}

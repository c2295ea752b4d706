/*
 * Renders the personal data page: a localized title and a view layout with a shadowed inline
 * header holding Cancel and Save buttons, and an empty body. It has no state, and neither button
 * is given a click handler.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Layouts;

namespace DorlaBex.Pages.AccountPages {
	public class PersonalData : ComponentBase {
		[Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;

		protected override void BuildRenderTree(RenderTreeBuilder builder) {
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => {
				title.AddContent(2, (string)Localizer["PersonalData"]);
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\r\n\r\n");
			builder.OpenComponent<ViewLayout>(4);
			builder.AddComponentParameter(5, "OffsetY", (double?)5);
			// Of the pages in these files, only this one turns on the header shadow.
			builder.AddComponentParameter(6, "ViewHeaderBoxShadow", true);
			builder.AddComponentParameter(7, "ViewHeaderInline", true);
			// The headline gets the literal key "PersonalData", while the title above goes through
			// Localizer.
			builder.AddComponentParameter(8, "ViewHeadline", "PersonalData");
			builder.AddAttribute(9, "ViewActions", (RenderFragment)(actions => {
				actions.OpenElement(10, "div");
				actions.AddAttribute(11, "class", "pdm-view-actions");
				// Cancel is rendered first as Secondary, then Save as Primary.
				actions.OpenComponent<DxButton>(12);
				actions.AddComponentParameter(13, "RenderStyle", ButtonRenderStyle.Secondary);
				actions.AddComponentParameter(14, "Text", (string)Localizer["Cancel"]);
				actions.CloseComponent();
				actions.AddMarkupContent(15, "\r\n\r\n\t\t\t");
				actions.OpenComponent<DxButton>(16);
				actions.AddComponentParameter(17, "RenderStyle", ButtonRenderStyle.Primary);
				actions.AddComponentParameter(18, "Text", (string)Localizer["Save"]);
				actions.CloseComponent();
				actions.CloseElement();
			}));
			// The body fragment is empty.
			builder.AddAttribute(19, "ViewBody", (RenderFragment)(body => { }));
			builder.CloseComponent();
		}
	}
}

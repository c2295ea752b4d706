/*
 * Renders a contact's profile view inside the shared ViewLayout, with no headline and an inline
 * header. The action slot shows an avatar with the first one or two characters of Tab.Name, then
 * the full name. After them come a secondary "AddAsFavourite" button and a primary "Edit" button.
 * The body is a row: a left column holds a Position card and an Address card, and a Contact card
 * sits beside it. Only Tab.Name and localized labels vary between renders. The position text,
 * address, phone numbers, e-mail, website and social links are fixed markup.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models.Tabs;


namespace DorlaBex.Shared.Views.Contact.Person
{
	/// <summary>
	/// Tab must be supplied by the creator because it is a required parameter. Its Name is read
	/// twice per render, for the avatar initials and the displayed name.
	/// </summary>
	public class ProfileView: ComponentBase
	{
		[Parameter]
		public required ContactTab Tab { set; get; }

		/// <summary>
		/// Injected before the first render. All labels, including the position text, come from
		/// resource keys rather than from Tab.
		/// </summary>
		[Inject] IStringLocalizer<Resource> Localizer { set; get; } = default!;


		/// <summary>
		/// Sequence numbers here run from 0 through 114 across all nested fragments. New frames
		/// need fresh literal numbers that keep increasing, so the renderer can still match frames
		/// between renders.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<ViewLayout>(0);
			// Unlike the meeting-notes view, no ViewHeadline is passed. The header carries only
			// the action slot content.
			__builder.AddComponentParameter(1, "OffsetY", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double?>(8.0));
			__builder.AddComponentParameter(2, "ViewHeaderInline", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			// The action slot groups two parts: the user block with avatar and name, and the
			// button group. Both are closed before the fragment ends.
			__builder.AddAttribute(3, "ViewActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenElement(4, "div");
				__builder2.AddAttribute(5, "class", "pdm-view-header-action-group");
				__builder2.OpenElement(6, "div");
				__builder2.AddAttribute(7, "class", "pdm-page-header-start");
				__builder2.OpenElement(8, "div");
				__builder2.AddAttribute(9, "class", "pdm-user");
				__builder2.OpenElement(10, "div");
				__builder2.AddAttribute(11, "class", "pdm-user-avatar");
				// Example: "Anna" gives "An" and "J" gives "J". An empty name gives "" because
				// Math.Min(2, 0) is 0. A null Name throws here, so Tab.Name must be non-null when
				// this view renders.
				__builder2.AddContent(12, Tab.Name.Substring(0, Math.Min(2, Tab.Name.Length)));
				__builder2.CloseElement();
				__builder2.AddMarkupContent(13, "\r\n\r\n					");
				__builder2.OpenElement(14, "div");
				__builder2.AddAttribute(15, "class", "pdm-user-info");
				__builder2.OpenElement(16, "div");
				__builder2.AddAttribute(17, "class", "pdm-user-name");
				// AddContent inserts the name as escaped text, so markup characters in a name are
				// shown literally.
				__builder2.AddContent(18, Tab.Name);
				__builder2.CloseElement();
				// These closes end, in order: the user-name div, the user-info div, the pdm-user
				// div and the header-start div. The buttons that follow then sit outside the user
				// block.
				__builder2.CloseElement();
				__builder2.CloseElement();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(19, "\r\n\r\n			");
				// Button group placed after the user block inside the same action group.
				__builder2.OpenElement(20, "div");
				__builder2.AddAttribute(21, "class", "pdm-view-actions");
				// Favourite button uses the secondary style, so the primary Edit button is the
				// emphasized action.
				__builder2.OpenComponent<DevExpress.Blazor.DxButton>(22);
				__builder2.AddComponentParameter(23, "IconCssClass", (object)"ph-thin ph-bookmark");
				__builder2.AddComponentParameter(24, "IconPosition", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonIconPosition>(DevExpress.Blazor.ButtonIconPosition.BeforeText));
				__builder2.AddComponentParameter(25, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Secondary));
				__builder2.AddComponentParameter(26, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["AddAsFavourite"]));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(27, "\r\n\r\n				");
				// Edit button with the pen icon class and the primary style.
				__builder2.OpenComponent<DevExpress.Blazor.DxButton>(28);
				__builder2.AddComponentParameter(29, "IconCssClass", (object)"ph-thin ph-pen");
				__builder2.AddComponentParameter(30, "IconPosition", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonIconPosition>(DevExpress.Blazor.ButtonIconPosition.BeforeText));
				__builder2.AddComponentParameter(31, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Primary));
				__builder2.AddComponentParameter(32, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["Edit"]));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				// The first close ends the button group, and the second ends the outer action
				// group opened at the top of this fragment.
				__builder2.CloseElement();
			}));
			// The body row aligns its children to the top, so cards of different heights do not
			// stretch to match.
			__builder.AddAttribute(33, "ViewBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenElement(34, "div");
				__builder2.AddAttribute(35, "class", "pdm-row align-items-start p-4 gap-4");
				// The left column takes a third of the row width (w-33 with matching minimum). It
				// holds the Position and Address cards and is closed before the Contact card
				// opens, so the Contact card is the row's second child.
				__builder2.OpenElement(36, "div");
				__builder2.AddAttribute(37, "class", "pdm-col w-33 w-min-33 gap-4");
				// Card heights are set to "auto" so each card fits its content. The title and body
				// are supplied as separate fragments.
				__builder2.OpenComponent<DorlaBex.Shared.Components.Card>(38);
				__builder2.AddComponentParameter(39, "CardHeight", (object)"auto");
				__builder2.AddAttribute(40, "CardTitle", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					__builder3.OpenElement(41, "div");
					__builder3.AddAttribute(42, "class", "p-4");
					__builder3.AddContent(43, Localizer["Position"]);
					__builder3.CloseElement();
				}));
				__builder2.AddAttribute(44, "CardBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					__builder3.OpenElement(45, "div");
					__builder3.AddAttribute(46, "class", "px-4 pb-4");
					__builder3.OpenElement(47, "div");
					__builder3.AddAttribute(48, "class", "pdm-row pdm-contact-info-wrapper");
					// AddMarkupContent inserts raw HTML rather than escaped text. Here it carries
					// only the icon element and whitespace, while localized values go through
					// AddContent.
					__builder3.AddMarkupContent(49, "<i class=\"ph-thin ph-person pdm-contact-info-icon\"></i>\r\n\r\n								");
					__builder3.OpenElement(50, "div");
					__builder3.AddAttribute(51, "class", "pdm-contact-info");
					// The position shown is the localized "CEO" resource, the same for every tab.
					__builder3.AddContent(52, Localizer["CEO"]);
					__builder3.CloseElement();
					__builder3.CloseElement();
					__builder3.CloseElement();
				}));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(53, "\r\n\r\n				");
				// The Address card's title row spreads its label and a fixed user block to
				// opposite ends (justify-content-between).
				__builder2.OpenComponent<DorlaBex.Shared.Components.Card>(54);
				__builder2.AddComponentParameter(55, "CardHeight", (object)"auto");
				__builder2.AddAttribute(56, "CardTitle", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					__builder3.OpenElement(57, "div");
					__builder3.AddAttribute(58, "class", "p-4 pdm-row justify-content-between align-items-center");
					__builder3.AddContent(59, Localizer["Address"]);
					__builder3.AddMarkupContent(60, "\r\n\r\n							");
					// A fixed user block with static initials and name, emitted as one markup
					// frame.
					__builder3.AddMarkupContent(61, "<div class=\"pdm-user\"><div class=\"pdm-user-avatar\">\r\n\r\n									LI\r\n\r\n								</div>\r\n\r\n								<div class=\"pdm-user-info\"><div class=\"pdm-user-name\">\r\n										Lorem Ipsum\r\n									</div></div></div>");
					__builder3.CloseElement();
				}));
				// Supplies a fragment that emits no frames for the card header.
				__builder2.AddAttribute(62, "CardHeader", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				}));
				__builder2.AddAttribute(63, "CardBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					// The whole address body is one static markup frame, so it never changes
					// between renders.
					__builder3.AddMarkupContent(64, "<div class=\"px-4 pb-4\"><div class=\"pdm-row pdm-contact-info-wrapper\"><i class=\"ph-thin ph-map-pin pdm-contact-info-icon\"></i>\r\n\r\n								<div class=\"pdm-contact-info\">\r\n\r\n									LOrem Ipsum 4\r\n									<br>\r\n									123445 Musterstadt\r\n									<br>\r\n									Deutschland\r\n\r\n								</div></div></div>");
				}));
				__builder2.CloseComponent();
				// Closes the left column. Moving this line would pull the Contact card into that
				// column.
				__builder2.CloseElement();
				__builder2.AddMarkupContent(65, "\r\n\r\n			");
				// The Contact card follows the left column as a sibling inside the body row.
				__builder2.OpenComponent<DorlaBex.Shared.Components.Card>(66);
				__builder2.AddComponentParameter(67, "CardHeight", (object)"auto");
				__builder2.AddAttribute(68, "CardTitle", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					__builder3.OpenElement(69, "div");
					__builder3.AddAttribute(70, "class", "p-4");
					__builder3.AddContent(71, Localizer["Contact"]);
					__builder3.CloseElement();
				}));
				__builder2.AddAttribute(72, "CardHeader", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				}));
				// The body is a column of rows: business phone, private phone, a rule, business
				// e-mail, a rule, website, then a row of social links.
				__builder2.AddAttribute(73, "CardBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					__builder3.OpenElement(74, "div");
					__builder3.AddAttribute(75, "class", "px-4 pb-4");
					__builder3.OpenElement(76, "div");
					__builder3.AddAttribute(77, "class", "pdm-col");
					__builder3.OpenElement(78, "div");
					__builder3.AddAttribute(79, "class", "pdm-row pdm-contact-info-wrapper");
					// Each contact row follows the same order: icon markup, then a localized label
					// via AddContent, then a fixed link as raw markup.
					__builder3.AddMarkupContent(80, "<i class=\"ph-thin ph-phone pdm-contact-info-icon\"></i>\r\n\r\n								");
					__builder3.OpenElement(81, "div");
					__builder3.AddAttribute(82, "class", "pdm-contact-info-center");
					__builder3.AddContent(83, Localizer["Business"]);
					__builder3.CloseElement();
					__builder3.AddMarkupContent(84, "\r\n\r\n								");
					// The tel link and its visible text are fixed literals, not taken from Tab.
					__builder3.AddMarkupContent(85, "<a class=\"pdm-contact-info\" href=\"tel:+49 1234 5678-90\">\r\n									+49 1234 5678-90\r\n								</a>");
					__builder3.CloseElement();
					__builder3.AddMarkupContent(86, "\r\n\r\n						");
					__builder3.OpenElement(87, "div");
					__builder3.AddAttribute(88, "class", "pdm-row pdm-contact-info-wrapper");
					__builder3.AddMarkupContent(89, "<i class=\"ph-thin ph-device-mobile pdm-contact-info-icon\"></i>\r\n\r\n								");
					__builder3.OpenElement(90, "div");
					__builder3.AddAttribute(91, "class", "pdm-contact-info-center");
					__builder3.AddContent(92, Localizer["Private"]);
					__builder3.CloseElement();
					__builder3.AddMarkupContent(93, "\r\n\r\n								");
					__builder3.AddMarkupContent(94, "<a class=\"pdm-contact-info\" href=\"tel:+49 1234 5678-90\">\r\n									+49 1234 5678-90\r\n								</a>");
					__builder3.CloseElement();
					// The horizontal rule is embedded in the whitespace markup between rows rather
					// than built as its own element.
					__builder3.AddMarkupContent(95, "\r\n\r\n						<hr>\r\n\r\n						");
					__builder3.OpenElement(96, "div");
					__builder3.AddAttribute(97, "class", "pdm-row pdm-contact-info-wrapper");
					__builder3.AddMarkupContent(98, "<i class=\"ph-thin ph-envelope pdm-contact-info-icon\"></i>\r\n\r\n								");
					__builder3.OpenElement(99, "div");
					__builder3.AddAttribute(100, "class", "pdm-contact-info-center");
					// The e-mail row reuses the "Business" key, so it carries the same label as
					// the business phone row.
					__builder3.AddContent(101, Localizer["Business"]);
					__builder3.CloseElement();
					__builder3.AddMarkupContent(102, "\r\n\r\n								");
					__builder3.AddMarkupContent(103, "<a class=\"pdm-contact-info\" href=\"mailto:max.mustermann@example.com\">\r\n									max.mustermann@example.com\r\n								</a>");
					__builder3.CloseElement();
					__builder3.AddMarkupContent(104, "\r\n\r\n						<hr>\r\n\r\n						");
					__builder3.OpenElement(105, "div");
					__builder3.AddAttribute(106, "class", "pdm-row pdm-contact-info-wrapper");
					__builder3.AddMarkupContent(107, "<i class=\"ph-thin ph-browser pdm-contact-info-icon\"></i>\r\n\r\n								");
					__builder3.OpenElement(108, "div");
					__builder3.AddAttribute(109, "class", "pdm-contact-info-center");
					__builder3.AddContent(110, Localizer["Website"]);
					__builder3.CloseElement();
					__builder3.AddMarkupContent(111, "\r\n\r\n								");
					// The website row's link target and text are fixed literals.
					__builder3.AddMarkupContent(112, "<a class=\"pdm-contact-info\" href=\"https://www.example.com\">\r\n									https://www.example.com\r\n								</a>");
					__builder3.CloseElement();
					__builder3.AddMarkupContent(113, "\r\n\r\n						");
					// Three social icon links emitted as a single markup frame, spaced apart and
					// set off from the rows above.
					__builder3.AddMarkupContent(114, "<div class=\"pdm-row gap-4 mt-5\"><a class=\"pdm-contact-social\" href><i class=\"ph-thin ph-linkedin-logo\"></i></a>\r\n\r\n								<a class=\"pdm-contact-social\" href><i class=\"ph-thin ph-facebook-logo pdm-contact-social\"></i></a>\r\n\r\n								<a class=\"pdm-contact-social\" href><i class=\"ph-thin ph-twitter-logo pdm-contact-social\"></i></a></div>");
					__builder3.CloseElement();
					// These two closes end the pdm-col container and then the padded body wrapper
					// opened at the start of the card body.
					__builder3.CloseElement();
				}));
				__builder2.CloseComponent();
				// Closes the Contact card and then the body row, matching the opens in reverse.
				__builder2.CloseElement();
			}));
			// Closes the ViewLayout opened at sequence 0.
			__builder.CloseComponent();
		}
	}
}

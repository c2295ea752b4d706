/*
 * Renders one meeting-note card with a subtitle, a title, a menu icon and a description paragraph,
 * all as fixed markup that depends on no parameter or state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Contacts
{

	public class MeetingNote : ComponentBase
	{

		// -------------------
		// Localization
		// -------------------
		[Microsoft.AspNetCore.Components.Inject]
		private IStringLocalizer<Resource> Localizer { get; set; }

		// -------------------
		// Layout
		// -------------------
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The whole card goes in as a single markup frame, so the renderer inserts it as raw
			// HTML and replaces it as one unit. The embedded line breaks and tabs become
			// whitespace text inside the divs.
			builder.AddMarkupContent(0,
				"<div class=\"pdm-meeting-note\">" +
					"<div class=\"pdm-meeting-note-header\">" +
						"<div class=\"pdm-meeting-note-header-start\">" +
							"<div class=\"pdm-meeting-note-subtitle\">\r\n\t\t\t\t01.04.2024\r\n\t\t\t</div>\r\n\t\t\t\t\t\r\n\t\t\t" +
							"<div class=\"pdm-meeting-note-title\">\r\n\t\t\t\tMeeting_DB 20123\r\n\t\t\t</div>" +
						"</div>\r\n\r\n\t\t" +
						"<div class=\"ph-thin ph-tree-dots\"></div>" +
					"</div>\r\n\r\n\t" +
					"<div class=\"pdm-meeting-note-description\">\r\n" +
					"\t\tLorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut \r\n" +
					"\t\tlabore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores \r\n" +
					"\t\tet ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est Lorem ipsum dolor sit amet.\r\n" +
					"\t\tLorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut\r\n" +
					"\t\tlabore et dolore.\r\n\t" +
					"</div>" +
				"</div>");
		}
	}
}

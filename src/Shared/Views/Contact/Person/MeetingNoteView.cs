/*
 * Renders the meeting-notes view of a contact tab inside the shared ViewLayout. The header is set
 * inline, and its headline joins the localized "MeetingNotes" text with the tab's name. The action
 * slot holds one primary "AddNote" button. The body stacks eleven MeetingNote components in a
 * padded column. The only data read from outside is Tab.Name and the localizer, both at render
 * time.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using DevExpress.Blazor;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Layouts;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Views.Contact.Person
{
    /// <summary>
    /// Tab is a required parameter, so the creator must supply it. Tab.Name is read on every
    /// render, and a null Name only adds an empty suffix to the headline.
    /// </summary>
    public class MeetingNoteView: ComponentBase
	{
		[Parameter]
		public required ContactTab Tab { set; get; }

		/// <summary>
		/// Filled by framework property injection before the first render. The default! initializer
		/// only silences the nullable warning.
		/// </summary>
		[Inject] IStringLocalizer<Resource> Localizer { set; get; } = default!;


		/// <summary>
		/// The integers passed to each builder call are sequence numbers that the renderer uses to
		/// match frames between renders. They must stay literal, increase through the method, and
		/// never be computed at run time, even inside the nested fragment lambdas.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<ViewLayout>(0);
			// Layout parameters are matched by string name when the component receives them, so a
			// misspelled name fails at run time. TypeCheck<T> only fixes the value's compile-time
			// type.
			__builder.AddComponentParameter(1, "ViewHeaderInline", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(2, "OffsetY", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double?>(8.0));
			// Example: if "MeetingNotes" resolves to "Meeting notes" and Tab.Name is "Smith", the
			// headline is "Meeting notes Smith". A missing resource key yields the key name
			// itself.
			__builder.AddComponentParameter(3, "ViewHeadline", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["MeetingNotes"] + " " + Tab.Name));
			// The lambda is a RenderFragment handed to the layout. It runs later against the
			// layout's own builder, and its sequence numbers continue from the outer ones.
			__builder.AddAttribute(4, "ViewActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenElement(5, "div");
				__builder2.AddAttribute(6, "class", "pdm-view-actions");
				// The button's text comes from the "AddNote" resource, with the icon class placed
				// before it and the primary render style.
				__builder2.OpenComponent<DevExpress.Blazor.DxButton>(7);
				__builder2.AddComponentParameter(8, "IconCssClass", (object)"ph-thin ph-note");
				__builder2.AddComponentParameter(9, "IconPosition", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonIconPosition>(DevExpress.Blazor.ButtonIconPosition.BeforeText));
				__builder2.AddComponentParameter(10, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Primary));
				__builder2.AddComponentParameter(11, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["AddNote"]));
				__builder2.CloseComponent();
				__builder2.CloseElement();
			}));
			// The body fragment wraps all notes in one column container. Its class list sets the
			// spacing between notes and the padding around them.
			__builder.AddAttribute(12, "ViewBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenElement(13, "div");
				__builder2.AddAttribute(14, "class", "pdm-col gap-4 p-5");
				// Each MeetingNote is opened and closed with no parameters, so what it shows is
				// decided inside that component.
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(15);
				__builder2.CloseComponent();
				// Whitespace text between the notes, kept from the template. It only affects
				// rendered whitespace, not layout logic.
				__builder2.AddMarkupContent(16, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(17);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(18, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(19);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(20, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(21);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(22, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(23);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(24, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(25);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(26, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(27);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(28, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(29);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(30, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(31);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(32, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(33);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(34, "\r\n\r\n			");
				__builder2.OpenComponent<DorlaBex.Shared.Components.Contacts.MeetingNote>(35);
				__builder2.CloseComponent();
				__builder2.CloseElement();
			}));
			// Closes the ViewLayout opened at the start. Every Open call must be matched in
			// reverse order, or the render tree is malformed.
			__builder.CloseComponent();
		}
	}
}

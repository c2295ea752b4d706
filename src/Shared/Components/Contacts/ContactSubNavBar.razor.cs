/*
 * Renders a side navigation panel as an accordion fed by a fixed two-level menu built in memory
 * for each instance. BuildRenderTree wraps the accordion in a div whose class joins a fixed name
 * with the StateCssClass parameter. It hands the menu list to the accordion as its data and adds
 * data mappings that name, as strings, the properties holding each item's caption and its child
 * list. The nested item classes give the shape those mappings refer to.
 */
using System.Collections.Generic;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Contacts
{
	public class ContactSubNavBar : ComponentBase
	{

		// -------------------
		// Parameter
		// -------------------
		[Microsoft.AspNetCore.Components.Parameter]
		public string StateCssClass { get; set; }

		// -------------------
		// Data
		// -------------------
		public IEnumerable<ContactMenueItem> o_ContactMenue = new List<ContactMenueItem>()
        {
            new ContactMenueItem() { 
                s_TopItemName = "Letzten 10 Projekte",
                s_Details="Details zur Übersicht",
                s_IconCssClass="icon-home",
                s_BadgeCssClass="badge-primary",
                o_Level01Points = {
                    new ContactMenueItemLevel01(){ Name = "2021-487"},
                    new ContactMenueItemLevel01(){ Name = "2021-488"},
                    new ContactMenueItemLevel01(){ Name = "2021-489"},
                    new ContactMenueItemLevel01(){ Name = "2021-490"}
                }
           },
           new ContactMenueItem() {
                s_TopItemName = "Favoriten",
                o_Level01Points = {
                    new ContactMenueItemLevel01() { Name = "2021-487" },
                    new ContactMenueItemLevel01() { Name = "2021-488" },
                    new ContactMenueItemLevel01() { Name = "2021-489" },
                    new ContactMenueItemLevel01() { Name = "2021-490" },
                }
            }
        };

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
			builder.OpenElement(0, "div");
			// A null StateCssClass concatenates as empty, which leaves "PDM-SubNavBar " with a
			// trailing space; a value such as "open" gives "PDM-SubNavBar open".
			builder.AddAttribute(1, "class", "PDM-SubNavBar " + StateCssClass);

			// Sequence numbers are fixed literals that rise in source order and carry on into the
			// mapping fragment, so the renderer can match frames between renders; new parameters
			// need their own unused numbers.
			builder.OpenComponent<DxAccordion>(2);
			builder.AddComponentParameter(3, "Data", o_ContactMenue);
			builder.AddComponentParameter(4, "Enabled", true);
			builder.AddComponentParameter(5, "RootItemExpandButtonDisplayMode", AccordionExpandButtonDisplayMode.Start);
			builder.AddComponentParameter(6, "ShowFilterPanel", true);
			builder.AddComponentParameter(7, "SubItemCollapseButtonIconCssClass", "icon-square-minus");
			builder.AddComponentParameter(8, "SubItemExpandButtonIconCssClass", "icon-square-plus");
			builder.AddAttribute(9, "DataMappings", (RenderFragment)(mappingBuilder =>
			{
				mappingBuilder.OpenComponent<DxAccordionDataMapping>(10);
				// The mapping without a Level applies to root items. Children names the property
				// that holds the sub-items and Text names the caption property, both as plain
				// strings, so renaming either property breaks the mapping without a compile error.
				mappingBuilder.AddComponentParameter(11, "Children", "o_Level01Points");
				mappingBuilder.AddComponentParameter(12, "CssClass", "PDM-SubNavBar-Button");
				mappingBuilder.AddComponentParameter(13, "Text", "s_TopItemName");
				mappingBuilder.CloseComponent();

				mappingBuilder.OpenComponent<DxAccordionDataMapping>(14);
				// Level 1 covers the children reached through o_Level01Points, and their caption
				// is read from Name.
				mappingBuilder.AddComponentParameter(15, "Level", 1);
				mappingBuilder.AddComponentParameter(16, "Text", "Name");
				mappingBuilder.CloseComponent();
			}));
			builder.CloseComponent();

			builder.CloseElement();
		}

		public class ContactMenueItem
        {
            public string s_TopItemName { get; set; }
            public string s_Details { get; set; }
			public string s_IconCssClass { get; set; }
			public string s_BadgeCssClass { get; set; }
            public List<ContactMenueItemLevel01> o_Level01Points { get; } = new List<ContactMenueItemLevel01>();
		}
        public class ContactMenueItemLevel01
        {
            public string Name { get; set; }
        }
    }
}

/*
 * Renders a fixed toolbar of document actions inside a styled card, built entirely from static
 * tables rather than markup. BuildRenderTree walks the tables in a set order: each document menu
 * goes through AddMenu, which nests its entries through AddEntry; then each plain button goes
 * through AddButton; the help menu comes last. All labels, icons, group names and tooltips are
 * constants, so every render produces the same tree. Only the plain buttons get a click callback;
 * the menus and their entries get none here.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using System.Threading.Tasks;

namespace DorlaBex.Shared.Components.Contacts
{
    public class ContactsToolbar : ComponentBase
    {
        /// <summary>
        /// Applied only to top-level toolbar items (menus and buttons); nested menu entries are
        /// rendered without it.
        /// </summary>
        private const string ButtonCssClass = "btn btn-link custom-btn-link";
        private const string BoldIcon = "tb-icon tb-icon-bold";
        private const string UnderlineIcon = "tb-icon tb-icon-underline";

        /// <summary>
        /// A drop-down entry; when Tooltip stays null, AddEntry leaves the Tooltip parameter unset,
        /// and BeginGroup true starts a new visual group before this entry.
        /// </summary>
        private sealed record MenuEntry(string Text, string IconCssClass, string GroupName, string? Tooltip = null, bool BeginGroup = false);

        /// <summary>
        /// A top-level drop-down; Name, Text, Tooltip and the other fields are passed through as
        /// DxToolbarItem parameters of the same name, and Entries become its nested items in array
        /// order.
        /// </summary>
        private sealed record ToolbarMenu(string Name, string Text, string IconCssClass, string GroupName, string Tooltip, bool BeginGroup, MenuEntry[] Entries);

        /// <summary>
        /// A top-level item without a drop-down; Label and IconCssClass are not passed as
        /// parameters but rendered as markup inside the item by AddButton.
        /// </summary>
        private sealed record ToolbarButton(string Label, string IconCssClass, string GroupName, string Tooltip, bool BeginGroup);

        /// <summary>
        /// Array order is toolbar order: these eight menus are emitted first, left to right, before
        /// the plain buttons.
        /// </summary>
        private static readonly ToolbarMenu[] DocumentMenus =
        {
            new ToolbarMenu("Button2", "Neu", "oi oi-plus", "Dokumente", "Neue Objekte anlegen - Word, Excel, PDF, Mail ...", true, new[]
            {
                new MenuEntry("Word", BoldIcon, "bold", "Neues Word-Dokument anlegen"),
                new MenuEntry("Excel", "tb-icon tb-icon-italic", "italic", "Neues Excel-Dokument anlegen"),
                new MenuEntry("PDF", UnderlineIcon, "underline", "Neues PDF-Dokument anlegen"),
                new MenuEntry("Scheduler", "oi oi-clock", "underline"),
                new MenuEntry("Mail", "oi oi-envelope-closed", "underline"),
                new MenuEntry("Unterordner", UnderlineIcon, "underline", "Neuen Unterordner anlegen"),
            }),
            new ToolbarMenu("Button3", "Bearbeiten", "oi oi-pencil", "Dokumente", "Bearbeiten, Sperren und Wiedervorlage", false, new[]
            {
                new MenuEntry("Öffnen", BoldIcon, "Oeffnen", null, true),
                new MenuEntry("Reservieren", "oi oi-lock-locked", "Reservieren", null, true),
                new MenuEntry("Freigeben", "oi oi-lock-unlocked", "Reservieren"),
                new MenuEntry("Sperren", UnderlineIcon, "Sperren", null, true),
                new MenuEntry("Entsperren", UnderlineIcon, "Sperren"),
                new MenuEntry("Eigenschaften", UnderlineIcon, "Eigenschaften", null, true),
                new MenuEntry("Wiedervorlage", UnderlineIcon, "Eigenschaften"),
            }),
            new ToolbarMenu("Button3", "Kopieren", "oi oi-layers", "Dokumente", "Objekte Kopieren und Herunterladen", false, new[]
            {
                new MenuEntry("Öffnen", BoldIcon, "Kopieren", null, true),
                new MenuEntry("Ausschneiden", "oi oi-lock-locked", "Kopieren"),
                new MenuEntry("Einfügen", "oi oi-lock-unlocked", "Kopieren"),
                new MenuEntry("Duplizieren", UnderlineIcon, "Duplizieren", null, true),
                new MenuEntry("Herunterladen", UnderlineIcon, "Duplizieren"),
            }),
            new ToolbarMenu("Button3", "Speichern", "oi oi-box", "Dokumente", "Speichern und Versionierung", false, new[]
            {
                new MenuEntry("Neue Version", BoldIcon, "Speichern", null, true),
                new MenuEntry("Verknüpfung", BoldIcon, "Speichern"),
                new MenuEntry("Als PDF", BoldIcon, "Speichern"),
                new MenuEntry("Als ZIP-Archiv", BoldIcon, "Speichern"),
            }),
            new ToolbarMenu("Button3", "Senden", "oi oi-envelope-closed", "Dokumente", "Senden als bzw. mit ...", false, new[]
            {
                new MenuEntry("Mit Anschreiben", BoldIcon, "Senden", null, true),
                new MenuEntry("Per E-Mail", BoldIcon, "Senden"),
                new MenuEntry("Per Messanger", BoldIcon, "Senden"),
                new MenuEntry("Versandoptionen", BoldIcon, "Optionen", null, true),
            }),
            new ToolbarMenu("Button3", "Drucken", "oi oi-print", "Dokumente", "Drucken und Exportieren als ...", false, new[]
            {
                new MenuEntry("Standarddrucker", BoldIcon, "Drucken", null, true),
                new MenuEntry("Als TabTypeelle exportieren", BoldIcon, "Exportieren", null, true),
                new MenuEntry("Als Text exportieren", BoldIcon, "Exportieren"),
                new MenuEntry("Projektattribute als Text exportieren", BoldIcon, "Exportieren"),
            }),
            new ToolbarMenu("Button3", "Freigeben", "oi oi-lock-unlocked", "Dokumente", "Freigeben", false, new[]
            {
                new MenuEntry("Freigeben", "oi oi-lock-unlocked", "Freigeben", null, true),
                new MenuEntry("Alle Freigeben", BoldIcon, "Freigeben", null, true),
                new MenuEntry("Auswahl Freigeben", BoldIcon, "Freigeben"),
                new MenuEntry("Freigeben als neue Version", BoldIcon, "NeueVersion"),
            }),
            new ToolbarMenu("Button3", "Loeschen", "oi oi-x", "Dokumente", "Loeschen und Papierkorb", false, new[]
            {
                new MenuEntry("Loeschen", "oi oi-x", "Loeschen", null, true),
                new MenuEntry("Wiederherstellen", BoldIcon, "Loeschen"),
                new MenuEntry("Aus Papierkorb löschen", BoldIcon, "Loeschen"),
                new MenuEntry("Papierkorb leeren", BoldIcon, "Leeren", null, true),
            }),
        };

        /// <summary>
        /// Emitted after all document menus. Only the first button with BeginGroup true
        /// ("Stichwortsuche") opens a new group; the following ones join it.
        /// </summary>
        private static readonly ToolbarButton[] ToolbarButtons =
        {
            new ToolbarButton("Aktualisieren", "oi oi-loop-circular", "Dokumente", "Aktualisieren", false),
            new ToolbarButton("Stichwortsuche", "oi oi-magnifying-glass", "Erweiterungen", "Stichwortsuche", true),
            new ToolbarButton("Outlook Import", "oi oi-envelope-open", "Erweiterungen", "Outlook Import", false),
            new ToolbarButton("Grideinstellung speichern", "oi oi-grid-four-up", "Erweiterungen", "Grideinstellung speichern", false),
            new ToolbarButton("Grideinstellung Werkszustand", "oi oi-grid-three-up", "Erweiterungen", "Grideinstellung Werkszustand wieder herstellen", false),
        };

        /// <summary>
        /// Kept apart from DocumentMenus so BuildRenderTree can add it after the plain buttons,
        /// making it the last of 14 top-level items (8 menus, 5 buttons, 1 help).
        /// </summary>
        private static readonly ToolbarMenu HelpMenu =
            new ToolbarMenu("Button3", "Hilfe", "oi oi-question-mark", "Hilfe", "Hilfe", true, new[]
            {
                new MenuEntry("Programminformationen", "oi oi-info", "Hilfe", null, true),
                new MenuEntry("Fernwartung", "oi oi-cog", "Hilfe"),
            });

        /// <summary>
        /// Filled by Blazor's injection before the first render; the null-forgiving initializer
        /// only silences the nullable warning until then.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        /// <summary>
        /// Target of the click callback that AddButton attaches to each plain button.
        /// </summary>
        private async Task DummyClick() { }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers here and in the helpers are fixed literals per call site, as the
            // diffing algorithm expects; each helper uses its own range (10s, 20s, 30s) so
            // positions in different helpers never share a number.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card p-2 PDM-Toolbar-Backrground");
            builder.OpenComponent<DxToolbar>(2);
            // Items is a RenderFragment, so the loops below run when DxToolbar renders that
            // fragment, not when this method runs.
            builder.AddAttribute(3, "Items", (RenderFragment)(itemsBuilder =>
            {
                foreach (var menu in DocumentMenus)
                {
                    AddMenu(itemsBuilder, menu);
                }

                foreach (var button in ToolbarButtons)
                {
                    AddButton(itemsBuilder, button);
                }

                // Added after the button loop so help stays at the far end of the toolbar.
                AddMenu(itemsBuilder, HelpMenu);
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Static because it uses nothing from the instance; it only emits one DxToolbarItem and
        /// its nested entries into the given builder.
        /// </summary>
        private static void AddMenu(RenderTreeBuilder builder, ToolbarMenu menu)
        {
            builder.OpenComponent<DxToolbarItem>(10);
            // The parameter is added only when true; for false it is omitted, leaving the
            // component's own default in effect.
            if (menu.BeginGroup)
            {
                builder.AddComponentParameter(11, "BeginGroup", true);
            }
            builder.AddComponentParameter(12, "class", ButtonCssClass);
            builder.AddComponentParameter(13, "GroupName", menu.GroupName);
            builder.AddComponentParameter(14, "IconCssClass", menu.IconCssClass);
            builder.AddComponentParameter(15, "Name", menu.Name);
            builder.AddComponentParameter(16, "Text", menu.Text);
            builder.AddComponentParameter(17, "Tooltip", menu.Tooltip);
            // Nested entries go into this item's Items fragment, so AddEntry runs with the inner
            // builder when the drop-down renders, once per entry in Entries order.
            builder.AddAttribute(18, "Items", (RenderFragment)(entriesBuilder =>
            {
                foreach (var entry in menu.Entries)
                {
                    AddEntry(entriesBuilder, entry);
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a single nested item with no class and no click callback; e.g. "Scheduler" in the
        /// "Neu" menu has no tooltip, so only GroupName, IconCssClass and Text are set.
        /// </summary>
        private static void AddEntry(RenderTreeBuilder builder, MenuEntry entry)
        {
            builder.OpenComponent<DxToolbarItem>(20);
            if (entry.BeginGroup)
            {
                builder.AddComponentParameter(21, "BeginGroup", true);
            }
            builder.AddComponentParameter(22, "GroupName", entry.GroupName);
            builder.AddComponentParameter(23, "IconCssClass", entry.IconCssClass);
            builder.AddComponentParameter(24, "Text", entry.Text);
            // Skipping the parameter when null keeps the component's default instead of explicitly
            // passing null.
            if (entry.Tooltip != null)
            {
                builder.AddComponentParameter(25, "Tooltip", entry.Tooltip);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// An instance method, unlike the other helpers, because EventCallback.Factory.Create needs
        /// this as the receiver for DummyClick.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, ToolbarButton button)
        {
            builder.OpenComponent<DxToolbarItem>(30);
            if (button.BeginGroup)
            {
                builder.AddComponentParameter(31, "BeginGroup", true);
            }
            builder.AddComponentParameter(32, "class", ButtonCssClass);
            builder.AddComponentParameter(33, "GroupName", button.GroupName);
            // Every plain button receives the same Name value regardless of its label.
            builder.AddComponentParameter(34, "Name", "Button3");
            builder.AddComponentParameter(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DummyClick));
            builder.AddComponentParameter(36, "Tooltip", button.Tooltip);
            // The context argument is ignored; the item's content is the same fixed icon and label
            // on each render.
            builder.AddAttribute(37, "ChildContent", (RenderFragment<IToolbarItemInfo>)(context => contentBuilder =>
            {
                // AddMarkupContent inserts the string as raw HTML without escaping, so
                // IconCssClass and Label must stay free of characters such as < or " or they
                // change the markup. The em space separates the hidden icon span from the visible
                // label.
                contentBuilder.AddMarkupContent(38, $"<span aria-hidden=\"true\" class=\"{button.IconCssClass}\"></span>&emsp;{button.Label}");
            }));
            builder.CloseComponent();
        }
    }
}

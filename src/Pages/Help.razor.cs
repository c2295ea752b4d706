/*
 * Renders a static help page that sketches the application's screen layout as a nested DevExpress
 * grid, followed by a glossary of the layout element names. BuildRenderTree builds an outer grid
 * of three rows and four columns, and grid items fill the named areas of that grid. The Content
 * area's template is BuildContent, which builds a second grid of two rows and three columns inside
 * that cell. AddRow, AddColumn and AddItem each wrap one child component in a render-tree region,
 * and Markup turns a fixed HTML string into a RenderFragment used as an item template. Nothing
 * depends on state, so every render produces the same tree.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Pages;

[Route("/help")]
public class Help : ComponentBase
{
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    /// <summary>
    /// The sequence numbers 0 to 8 here are fixed literals so the renderer's diff can pair frames
    /// between renders. Helper calls inside the lambdas get their own numbering through regions.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Help</h3>\r\nÜbersicht über den grundsätzlichen Aufbau der Screens in der Anwendung\r\n<br>\r\n\r\n");
        builder.OpenComponent<DxGridLayout>(1);
        builder.AddComponentParameter(2, "CssClass", "w-100 ch-480");
        // The lambda is cast to RenderFragment so it is passed as a delegate, and DxGridLayout
        // invokes it with its own builder to render the row definitions.
        builder.AddAttribute(3, "Rows", (RenderFragment)(rows =>
        {
            // Each Areas string lists one area name per column, so four names match the four
            // columns below. Repeating a name makes that area span: HeadToolBar covers columns 1
            // to 3 (0-based) while AppID keeps column 0.
            AddRow(rows, 0, "AppID HeadToolBar HeadToolBar HeadToolBar", "100px");
            AddRow(rows, 1, "MainNavBar Content Content Content", "700px");
            AddRow(rows, 2, "CopyrightVersion StatusBar StatusBar StatusBar", "auto");
        }));
        builder.AddAttribute(4, "Columns", (RenderFragment)(columns =>
        {
            // These widths are read in the same order as the names in each row's Areas string. The
            // three percentages add up to 95%, and the second column is given as Auto.
            AddColumn(columns, 0, "15%");
            AddColumn(columns, 1, "Auto");
            AddColumn(columns, 2, "15%");
            AddColumn(columns, 3, "65%");
        }));
        builder.AddAttribute(5, "Items", (RenderFragment)(items =>
        {
            // An item is placed only where its area string matches a name used in the rows' Areas
            // strings. Its sequence argument becomes the region number, so it only has to be
            // unique within this fragment.
            AddItem(items, 0, "AppID", Markup("<div class=\"gridlayout-AppID gridlayout-item\"><b>AppID </b></div>"));
            AddItem(items, 1, "HeadToolBar", Markup("<div class=\"gridlayout-HeadToolBar gridlayout-item\"><h4>HeadToolBar</h4>\r\n\t\t\t\t\t<p>\r\n\t\t\t\t\t\tFirmenLogo&emsp;&emsp;&emsp;&emsp;&emsp;&emsp; Globale Suchleiste &emsp;&emsp;&emsp;&emsp;&emsp; Hilfe&emsp;&emsp;Info&emsp;&emsp;Theme&emsp;&emsp;Logout)\r\n\t\t\t\t\t</p></div>"));
            AddItem(items, 2, "MainNavBar", Markup("<div class=\"gridlayout-MainNavBar\"><h4>MainNavBar</h4>\r\n\t\t\t\t\t<p>Projekte</p>\r\n\t\t\t\t\t<p>Kontakte</p>\r\n\t\t\t\t\t<p>Finanzen</p>\r\n\t\t\t\t\t<p>E-Mails</p>\r\n\t\t\t\t\t<p>&emsp;</p>\r\n\t\t\t\t\t<p>...</p>\r\n\t\t\t\t\t<p>&emsp;</p>\r\n\t\t\t\t\t<p>Konfiguration</p>\r\n\t\t\t\t\t<p>&emsp;</p>\r\n\t\t\t\t\t<p>&emsp;</p>\r\n\t\t\t\t\t<p>&emsp;</p>\r\n\t\t\t\t\t<p>&emsp;</p>\r\n\t\t\t\t\t<p>&emsp;</p></div>"));
            // BuildContent is converted from a method group to a RenderFragment, so the Content
            // cell renders the nested grid instead of fixed markup.
            AddItem(items, 3, "Content", BuildContent);
            AddItem(items, 4, "CopyrightVersion", Markup("<div class=\"gridlayout-CopyrightVersion  gridlayout-item\"><b>Copyright © 2024</b></div>"));
            AddItem(items, 5, "StatusBar", Markup("<div class=\"gridlayout-StatusBar  gridlayout-item\"><b>StatusBar</b> &emsp;&emsp;\r\n\t\t\t\t\taktuelles Projekt &emsp;&emsp;&emsp;&emsp;&emsp;&emsp;&emsp;&emsp;&emsp;&emsp; eingeloggter Benutzer\r\n\t\t\t\t</div>"));
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\r\n");
        // The glossary and the trailing example are emitted as raw markup without HTML encoding,
        // so any edit must keep them valid HTML.
        builder.AddMarkupContent(7, "<div><br>\r\n\t<h3>Terminologie für die Elemente (und ggf. auch als Namen für Blazorcomponents zu verwenden)</h3>\r\n\r\n\t<p><b>MainNavBar:</b> Bereiche der Anwendung (Projekte,Finanzen, HR, etc.)\r\n\t</p>\r\n\t<p><b>FlyoutNavBar:</b> „Favoriten“ „Letzten 10 Projekte“ „Alle Ordner“ (\"Alle Ordner\"\" zeigt immer alle Ordner aus den Flyouts (außer „Alle Ordner“) und die SubNavBar Punkte (falls vorhanden)\r\n\t</p>\r\n\t<p><b>SubNavBar:</b> In einigen Bereichen, z.B. Finanzen Punkte wie „Angebote“, „Aufträge“, „Rechnungen“\r\n\t</p>\r\n\t<br>\r\n\t<p><b>HeadToolBar:</b> „FirmenLogo“/“Hilfe“/“Info“/“Theme“ und „Logout“ ) und „Suche“ in der Mitte\r\n\t</p>\r\n\t<p><b>MainToolBar:</b> (Neu Bearbeiten Kopieren etc.) (=Globalverfügbare Funktionen)\r\n\t</p>\r\n\t<p><b>SubToolBar:</b> (=spezifische Funktionen für den jeweiligen Bereich bzw. dessen Hauptobjekt, z.B. Mitarbeiter im HR)\r\n\t</p>\r\n\t<p><b>StatusBar (unten)</b> (Projekt , Laufzeit, angemeldeter Benutzer)\r\n\t</p></div>\r\n\r\nNamen z.B.\r\n");
        builder.AddMarkupContent(8, "<b>FinanceSubNavBar.razor</b>");
    }

    /// <summary>
    /// Builds the Content cell: a div wrapper holding an inner grid whose MainToolBar row spans all
    /// three columns above a row split into FlyoutNavBar, SubNavBar and Content2. It is invoked
    /// with whichever builder renders the item's template, so its sequence numbers start at 0.
    /// </summary>
    private static void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "gridlayout-Content  gridlayout-item");
        builder.OpenComponent<DxGridLayout>(2);
        builder.AddComponentParameter(3, "CssClass", "w-100");
        builder.AddAttribute(4, "Rows", (RenderFragment)(rows =>
        {
            // Three names per row match the three columns. MainToolBar repeats across all three so
            // it spans the full width, while the 580px row gives each column its own area.
            AddRow(rows, 0, "MainToolBar MainToolBar MainToolBar", "100px");
            AddRow(rows, 1, "FlyoutNavBar SubNavBar Content2", "580px");
        }));
        builder.AddAttribute(5, "Columns", (RenderFragment)(columns =>
        {
            AddColumn(columns, 0, "50px");
            AddColumn(columns, 1, "220px");
            AddColumn(columns, 2, "10fr");
        }));
        builder.AddAttribute(6, "Items", (RenderFragment)(items =>
        {
            AddItem(items, 0, "MainToolBar", Markup("<div class=\"gridlayout-HeadToolBar gridlayout-item\" Width=\"100%\">\r\n\t\t\t\t\t\t\t\t\t\t&emsp;&emsp;&emsp;&emsp;&emsp;\r\n\t\t\t\t\t\t\t\t\t\t<b>MainToolBar </b> &emsp;&emsp;&emsp;&emsp;&emsp; Neu &emsp;&emsp;Bearbeiten&emsp;&emsp; Kopieren &emsp;&emsp;Löschen&emsp;&emsp; Speichern &emsp;&emsp;&emsp;&emsp;&emsp;\r\n\t\t\t\t\t\t\t\t\t</div>"));
            AddItem(items, 1, "FlyoutNavBar", Markup("<div class=\"gridlayout-FlyoutNavBar gridlayout-item PDM-Sidebar-Vertical\"><b>FlyoutNavBar</b>&emsp;&emsp; z.B. Favoriten Letzten 10 Projekte\r\n\t\t\t\t\t\t\t\t\t</div>"));
            AddItem(items, 2, "SubNavBar", Markup("<div class=\"gridlayout-SubNavBar\"><br>\r\n\t\t\t\t\t\t\t\t\t\t<h4>SubNavBar</h4>\r\n\t\t\t\t\t\t\t\t\t\t<p>\r\n\t\t\t\t\t\t\t\t\t\t\t(Navigation innerhalb eines Bereichs)\r\n\t\t\t\t\t\t\t\t\t\t\t<br>z.B.\r\n\t\t\t\t\t\t\t\t\t\t\t<br></p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Angebote</p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Auftrag</p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Rechnungen</p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Zahlungseingänge</p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Mehrwertsteuer</p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Honorarbasis </p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Buchungen </p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Bankkonto </p>\r\n\t\t\t\t\t\t\t\t\t\t<p>... </p>\r\n\t\t\t\t\t\t\t\t\t\t<p>Einstellungen</p></div>"));
            // The area is Content2, which matches the third name in the second row's Areas string
            // above.
            AddItem(items, 3, "Content2", Markup("<div class=\"gridlayout-Content gridlayout-item\"><h4>Content</h4>\r\n\t\t\t\t\t\t\t\t\t\t<br>\r\n\t\t\t\t\t\t\t\t\t\t<p>i.d.R.</p>\r\n\t\t\t\t\t\t\t\t\t\t<br>\r\n\t\t\t\t\t\t\t\t\t\t<h5>Listpanel</h5>\r\n\t\t\t\t\t\t\t\t\t\t<br>\r\n\t\t\t\t\t\t\t\t\t\t<h5>Detailpanel</h5>\r\n\t\t\t\t\t\t\t\t\t\t<br>\r\n\t\t\t\t\t\t\t\t\t\t<h6>DetailTabTypeBar</h6>\r\n\t\t\t\t\t\t\t\t\t\t<br></div>"));
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Opening a region gives the helper its own sequence-number space, so every call can reuse the
    /// fixed numbers 0 to 2 inside while the caller's sequence argument keeps the calls apart.
    /// Without the region, repeated calls would emit duplicate sequence numbers in one frame list.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, string areas, string height)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridLayoutRow>(0);
        builder.AddComponentParameter(1, "Areas", areas);
        builder.AddComponentParameter(2, "Height", height);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses the same region pattern as AddRow and emits one DxGridLayoutColumn with only its width
    /// set.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, string width)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridLayoutColumn>(0);
        builder.AddComponentParameter(1, "Width", width);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses the same region pattern. The template is passed with AddAttribute as a RenderFragment,
    /// and the Area string ties the item to a cell named in the row definitions.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, string area, RenderFragment template)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridLayoutItem>(0);
        builder.AddComponentParameter(1, "Area", area);
        builder.AddAttribute(2, "Template", template);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Returns a fragment that writes the captured string as raw markup at sequence 0, so each call
    /// yields an independent template.
    /// </summary>
    private static RenderFragment Markup(string markup) => builder => builder.AddMarkupContent(0, markup);
}

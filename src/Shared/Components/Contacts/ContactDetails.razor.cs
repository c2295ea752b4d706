/*
 * Shows one contact's name and address above a strip of tabs, with the whole tree built in code
 * through RenderTreeBuilder. Each time parameters are set, the contact's street, zip code and town
 * go to the injected geocoding service. The result moves the map's load location and becomes a
 * home point. AddHomePoint puts that point on the map and runs both after the lookup and when the
 * map reference is captured, because either can come first. Tab pages, grids and grid columns are
 * emitted by three static helpers, each wrapping its output in a region so inner sequence numbers
 * can restart at zero.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DevExpress.Blazor.RichEdit;
using DorlaBex.Shared.Components;
using pdmBusinessLogic.Views.Projects;
using DevExpress.Blazor.Reporting;
using LeafletForBlazor;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components.Contacts;

public partial class ContactDetails : ComponentBase
{
    /// <summary>
    /// OnParametersSetAsync reads its fields without a null check, while the render methods use ?.
    /// and show empty text when it is null.
    /// </summary>
    [Parameter] public ProjectAdress SingleContact { get; set; }

    [Inject] IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = default!;
    [Inject] GeocodingService geocodingService { get; set; } = default!;

    /// <summary>
    /// These three flags are passed as the FirstClick parameter to ShowPhones, ShowEcontacts and
    /// ShowRoleRelations in BuildTabs.
    /// </summary>
    bool b_firstClickPhone = true;
    bool b_firstClickEcontact = true;
    bool b_firstClickRoleRelations = true;

    private Map myMap;

    private Map.MapOptions myoptions = new Map.MapOptions
    {
        interaction_options = new Map.InteractionOptions
        {
            doubleClickZoom = true
        }
    };


    private Map.LoadParameters myloadParameters = new Map.LoadParameters
    {
        zoom_level = 13.0,
        location = new Map.Location
        {
            latitude = 51.1,
            longitude = 8.066666
        }
    };

    /// <summary>
    /// addressString is the heading above the map: either the found coordinates, the not-found
    /// message, or empty.
    /// </summary>
    bool addressFound = true;
    string addressString = "";

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// This is passed to the map as its Parameters. The lookup overwrites the location, so a map
    /// rendered after a successful lookup starts at the contact's coordinates instead of these
    /// defaults.
    /// </summary>
    LeafletForBlazor.RealTimeMap.LoadParameters loadParameters =
        new LeafletForBlazor.RealTimeMap.LoadParameters
        {
            zoom_level = 13d,
            location = new LeafletForBlazor.RealTimeMap.Location { latitude = 51.1, longitude = 8.066666 },
            map_scale = new LeafletForBlazor.RealTimeMap.MapScale { has = true, meters = true, miles = false }
        };

    /// <summary>
    /// Set by the reference capture in the "Karte" tab and null until that tab has rendered a map.
    /// </summary>
    private LeafletForBlazor.RealTimeMap realTimeMap;

    /// <summary>The geocoded address of the contact, null while none is known.</summary>
    private LeafletForBlazor.RealTimeMap.StreamPoint homePoint;

    /// <summary>
    /// Resets the state, clears the old markers, geocodes the new address and hands the resulting
    /// point to AddHomePoint.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        Shared.Utils.Logger.ClassInfo(System.Reflection.MethodBase.GetCurrentMethod().Name,
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "---");

        // Clearing first keeps a previous contact's coordinates, message or point from surviving a
        // failed lookup.
        addressFound = false;
        addressString = "";
        homePoint = null;
        // For example, street "Main St 5", zipcode "12345" and town "Springfield" give "Main St 5,
        // 12345 Springfield".
        string address = $"{SingleContact.street}, {SingleContact.zipcode} {SingleContact.town_name}";
        try
        {
            // Set before the lookup, so only the InvalidOperationException branch turns it back to
            // false.
            addressFound = true;
            if (realTimeMap != null)
            {
                // Removes the previous contact's marker from a map that is already open.
                await realTimeMap.Geometric.Points.delete();
            }

            var (latitude, longitude) = await geocodingService.GeocodeAddressAsync(address);


            Shared.Utils.Logger.Info("Latitude:  " + latitude.ToString() + " ");
            Shared.Utils.Logger.Info("Longitude:  " + longitude.ToString() + " ");
            // Changing loadParameters matters for a map rendered afterwards, for example when the
            // "Karte" tab is opened later.
            loadParameters.location.latitude = latitude;
            loadParameters.location.longitude = longitude;
            addressString = "Breitengrad: " + latitude + ", Längengrad: " + longitude;

            homePoint = new LeafletForBlazor.RealTimeMap.StreamPoint();
            homePoint.guid = System.Guid.NewGuid();
            // The type "homeaddress" is the key that the appearance filter in AddHomePoint
            // matches.
            homePoint.type = "homeaddress";
            homePoint.latitude = latitude;
            homePoint.longitude = longitude;
            // If no map exists yet, this returns at once, and the capture callback adds the point
            // once the map appears.
            await AddHomePoint();
        }
        catch (InvalidOperationException ex)
        {
            // An InvalidOperationException is taken as "address not found", and the message naming
            // the address appears above the map.
            Shared.Utils.Logger.Info("--- Probably 'Adress not Found' ---");
            addressFound = false;
            addressString = "Adresse '" + address + "' nicht gefunden";
        }
        catch (Exception ex)
        {
            // Other failures are only logged, and whatever state was set before the failure stays
            // as it is.
            Shared.Utils.Logger.Info("--- Still to handle ;-( ---");
        }
    }

    /// <summary>
    /// Puts the home point on the map of the "Karte" tab. The map exists only while that tab is
    /// open, so this runs after the lookup and again when the map is created.
    /// </summary>
    private async Task AddHomePoint()
    {
        if (realTimeMap == null || homePoint == null)
            return;
        await realTimeMap.Geometric.Points.add(homePoint);

        // Gives every point of type "homeaddress" a circle of radius 25 with a blue outline and a
        // light red fill.
        realTimeMap.Geometric.Points.Appearance(item => item.type == "homeaddress", false).pattern =
            new LeafletForBlazor.RealTimeMap.PointSymbol
            {
                radius = 25,
                color = "blue",
                weight = 4,
                opacity = 0.9,
                fillColor = "red",
                fillOpacity = 0.3
            };

        // After adding the point, this zooms the map to 10, wider than the 13 in loadParameters.
        realTimeMap.Parameters.zoom_level = 10;
    }

    /// <summary>
    /// Lays out two rows in one column: "top" sized to its content for the contact info, and
    /// "botton" for the tabs.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridLayout>(0);
        builder.AddAttribute(1, "Rows", (RenderFragment)(rows =>
        {
            rows.OpenComponent<DxGridLayoutRow>(0);
            rows.AddComponentParameter(1, "Areas", "top");
            rows.AddComponentParameter(2, "Height", "auto");
            rows.CloseComponent();
            rows.OpenComponent<DxGridLayoutRow>(3);
            // The area name "botton" must match the Area of the item below exactly, or the tabs
            // have no cell to go in.
            rows.AddComponentParameter(4, "Areas", "botton");
            rows.CloseComponent();
        }));
        builder.AddAttribute(2, "Columns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<DxGridLayoutColumn>(0);
            columns.CloseComponent();
        }));
        builder.AddAttribute(3, "Items", (RenderFragment)(items =>
        {
            items.OpenComponent<DxGridLayoutItem>(0);
            items.AddComponentParameter(1, "Area", "top");
            items.AddComponentParameter(2, "CssClass", "content layout-item");
            items.AddAttribute(3, "Template", (RenderFragment)BuildContactInfo);
            items.CloseComponent();
            items.OpenComponent<DxGridLayoutItem>(4);
            items.AddComponentParameter(5, "Area", "botton");
            items.AddComponentParameter(6, "CssClass", "content layout-item");
            items.AddAttribute(7, "Template", (RenderFragment)BuildTabs);
            items.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps the address in a nested single-cell grid layout named "rightinfo".
    /// </summary>
    private void BuildContactInfo(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridLayout>(0);
        builder.AddAttribute(1, "Rows", (RenderFragment)(rows =>
        {
            rows.OpenComponent<DxGridLayoutRow>(0);
            rows.AddComponentParameter(1, "Areas", "rightinfo");
            rows.CloseComponent();
        }));
        builder.AddAttribute(2, "Columns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<DxGridLayoutColumn>(0);
            columns.CloseComponent();
        }));
        builder.AddAttribute(3, "Items", (RenderFragment)(items =>
        {
            items.OpenComponent<DxGridLayoutItem>(0);
            items.AddComponentParameter(1, "Area", "rightinfo");
            items.AddComponentParameter(2, "CssClass", "content layout-item");
            items.AddAttribute(3, "Template", (RenderFragment)BuildAddress);
            items.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes the name as a heading, then the identity type, street, zip code with town, and
    /// country on separate lines.
    /// </summary>
    private void BuildAddress(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h3");
        builder.AddContent(1, SingleContact?.ci_firstnames);
        builder.AddContent(2, " ");
        builder.AddContent(3, SingleContact?.ci_namestring);
        builder.CloseElement();
        builder.AddContent(4, SingleContact?.identitytypename);
        builder.AddMarkupContent(5, "<br>");
        builder.AddContent(6, SingleContact?.street);
        builder.AddMarkupContent(7, "<br><br>");
        builder.AddContent(8, SingleContact?.zipcode);
        builder.AddContent(9, " ");
        builder.AddContent(10, SingleContact?.town_name);
        builder.AddMarkupContent(11, "<br>");
        builder.AddContent(12, SingleContact?.country_name);
        builder.AddMarkupContent(13, "<br>");
    }

    /// <summary>
    /// The sequence numbers 0 to 6 passed to AddTabPage order the regions that hold each tab page.
    /// </summary>
    private void BuildTabs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxTabs>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(tabs =>
        {
            AddTabPage(tabs, 0, "Telefon", content =>
            {
                content.OpenComponent<ShowPhones>(0);
                content.AddComponentParameter(1, "FirstClick", b_firstClickPhone);
                content.AddComponentParameter(2, "SingleContact", SingleContact);
                content.CloseComponent();
            });
            AddTabPage(tabs, 1, "E-Mail und Webseite", content =>
            {
                content.OpenComponent<ShowEcontacts>(0);
                content.AddComponentParameter(1, "FirstClick", b_firstClickEcontact);
                content.AddComponentParameter(2, "SingleContact", SingleContact);
                content.CloseComponent();
            });
            AddTabPage(tabs, 2, "Karte", content =>
            {
                content.OpenElement(0, "h5");
                content.AddContent(1, addressString);
                content.CloseElement();
                // The map exists only while this tab's content is rendered, so realTimeMap is
                // replaced each time the tab is shown again.
                content.OpenComponent<LeafletForBlazor.RealTimeMap>(2);
                content.AddComponentParameter(3, "Parameters", loadParameters);
                content.AddComponentParameter(4, "height", "460px");
                content.AddComponentParameter(5, "width", "100%");
                // A new map (the tab opened again) gets the home point of the finished lookup.
                content.AddComponentReferenceCapture(6, async value =>
                {
                    // The captured value is the RealTimeMap component instance, which AddHomePoint
                    // then uses to add the point.
                    realTimeMap = (LeafletForBlazor.RealTimeMap)value;
                    await AddHomePoint();
                });
                content.CloseComponent();
            });
            // Each grid in these tabs gets only its column definitions.
            AddTabPage(tabs, 3, "Besprechungsnotiz", content => AddGrid(content, 0, columns =>
            {
                // Datum has no caption, so the grid shows its default header for the field name.
                AddGridColumn(columns, 0, "Datum", null, 1, null);
                AddGridColumn(columns, 1, "Note", "Notiz", 1, null);
                AddGridColumn(columns, 2, "IsPrivate", "Privat", null, "120px");
            }));
            // Passing null content produces a tab page with a title and no body.
            AddTabPage(tabs, 4, "Sonstige Daten", null);
            AddTabPage(tabs, 5, "Projekte", content =>
            {
                content.OpenComponent<ShowRoleRelations>(0);
                content.AddComponentParameter(1, "FirstClick", b_firstClickRoleRelations);
                content.AddComponentParameter(2, "SingleContact", SingleContact);
                content.CloseComponent();
            });
            AddTabPage(tabs, 6, "Zugeordnete Kontakte", content => AddGrid(content, 0, columns =>
            {
                // The sort priority starts with Name (1), then Stadt (2), then Vorname (3).
                AddGridColumn(columns, 0, "Typ", null, 4, null);
                AddGridColumn(columns, 1, "Vorname", null, 3, null);
                AddGridColumn(columns, 2, "Name", null, 1, null);
                AddGridColumn(columns, 3, "Strasse", null, 4, null);
                AddGridColumn(columns, 4, "PLZ", null, 5, null);
                AddGridColumn(columns, 5, "Stadt", null, 2, null);
                AddGridColumn(columns, 6, "Land", null, 6, null);
                AddGridColumn(columns, 7, "Privat", null, 7, null);
            }));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Opening a region under the caller's sequence number lets every tab page reuse the inner
    /// numbers 0 to 2 without clashing. ChildContent is left out entirely when content is null.
    /// </summary>
    private static void AddTabPage(RenderTreeBuilder builder, int sequence, string text, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxTabPage>(0);
        builder.AddComponentParameter(1, "Text", text);
        if (content != null)
        {
            builder.AddAttribute(2, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Adds a grid in its own region, with filter menu buttons always shown and the group panel on,
    /// and the columns supplied by the caller.
    /// </summary>
    private static void AddGrid(RenderTreeBuilder builder, int sequence, RenderFragment columns)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGrid>(0);
        builder.AddComponentParameter(1, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
        builder.AddComponentParameter(2, "ShowGroupPanel", true);
        builder.AddAttribute(3, "Columns", columns);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Caption, SortIndex and Width are set only when given, while SortOrder is always Ascending.
    /// For example, ("Note", "Notiz", 1, null) gives a column with caption Notiz, field Note, sort
    /// index 1, ascending order and no width.
    /// </summary>
    private static void AddGridColumn(RenderTreeBuilder builder, int sequence, string fieldName, string caption, int? sortIndex, string width)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        if (caption != null)
        {
            builder.AddComponentParameter(1, "Caption", caption);
        }
        builder.AddComponentParameter(2, "FieldName", fieldName);
        if (sortIndex.HasValue)
        {
            builder.AddComponentParameter(3, "SortIndex", sortIndex.Value);
        }
        builder.AddComponentParameter(4, "SortOrder", GridColumnSortOrder.Ascending);
        if (width != null)
        {
            builder.AddComponentParameter(5, "Width", width);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }
}

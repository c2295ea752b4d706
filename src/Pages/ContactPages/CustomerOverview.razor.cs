/*
 * Loads the project address list from the web API on initialization and lists it in a
 * single-selection DevExpress grid under a loading panel. ContactDetails sits beside the grid and
 * shows the focused row. OnInitializedAsync sets AddressData and clears isLoading, and
 * BuildRenderTree reads both on every render. OnFocusedRowChanged stores the focused item in
 * SingleContactReference, which the next render passes to ContactDetails. Apart from the headline
 * key, the grid's selection mode and the header button, the page is built like AllContacts.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using pdmBusinessLogic.Views.Projects;
using DorlaBex.Shared.Components.Contacts;

namespace DorlaBex.Pages.ContactPages;

public class CustomerOverview : ComponentBase
{
    /// <summary>
    /// True from construction so the render Blazor makes while the API call is being awaited shows
    /// the loading panel.
    /// </summary>
    private bool isLoading = true;
    [Inject]
    public ContactService ContactService { get; set; } = null!;

    private CancellationTokenSource cancellationTokenSource = new();
    /// <summary>
    /// An empty address object gives ContactDetails something to show before any row is focused.
    /// </summary>
    private ProjectAdress SingleContactReference = new ProjectAdress();

    protected override async Task OnInitializedAsync()
    {
        isLoading = true;
        // Gives BuildRenderTree an empty list for the render that happens during the await.
        // Reading AddressData.Count there would otherwise throw on the unset, null property.
        AddressData = new List<pdmBusinessLogic.Views.Projects.ProjectAdress>();
        // Overwrites the empty placeholder list. If the call yields null, an empty list is kept
        // instead.
        AddressData = await DataService.GetDataFromWebApiWithParams<List<pdmBusinessLogic.Views.Projects.ProjectAdress>>("/project/addresses") ?? new List<pdmBusinessLogic.Views.Projects.ProjectAdress>(); ;
        Logger.Info("------> OnInitializedAsync Contacts.razor (before checking AddressData on null and > 0): " + AddressData.Count.ToString());

        // The delayed hide only runs when addresses exist; with zero results the panel is hidden
        // at once.
        if (AddressData is not null && AddressData.Count>0)
        {
            Logger.Info("------> OnInitializedAsync Contacts.razor (before trying to select row): " + AddressData.Count.ToString());
            // Data has arrived by this point. The panel stays for another 1.5 seconds, then
            // StateHasChanged redraws without it before the method returns.
            await Task.Delay(1500);

            isLoading = false;
            StateHasChanged();
        }
        else
        {
            isLoading = false;
        }

        await base.OnInitializedAsync();
    }

    private IGrid GridReference { get; set; }
    [Inject] private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;
    private List<pdmBusinessLogic.Views.Projects.ProjectAdress> AddressData { get; set; }

    /// <summary>
    /// Called through the grid's FocusedRowChanged callback. Because that callback is created with
    /// this as its receiver, the page re-renders afterwards and ContactDetails gets the new
    /// SingleContactReference.
    /// </summary>
    private void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
    {
        Logger.Info("------> OnFocusedRowChanged:  before if ");
        // Without an event or data item, the previously stored address is kept.
        if(e is not null && e.DataItem is not null)
        {
            SingleContactReference = e.DataItem as ProjectAdress;

            Logger.Info("------> OnFocusedRowChanged:  e.DataItem" + SingleContactReference.ci_namestring +"================++++++++++++++++++++++++");
        } 
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderFragment viewActions = actions =>
        {
            actions.OpenComponent<DxButton>(5);
            actions.AddComponentParameter(6, "IconCssClass", "ph-thin ph-plus");
            actions.AddComponentParameter(7, "IconPosition", ButtonIconPosition.BeforeText);
            actions.AddComponentParameter(8, "RenderStyle", ButtonRenderStyle.Primary);
            actions.AddComponentParameter(9, "Text", Localizer["AddContact"].Value);
            actions.CloseComponent();
        };

        RenderFragment columns = cols =>
        {
            cols.OpenComponent<DxGridDataColumn>(30);
            cols.AddComponentParameter(31, "Caption", "Vorname");
            cols.AddComponentParameter(32, "FieldName", "ci_firstnames");
            cols.AddComponentParameter(33, "Width", "10rem");
            cols.CloseComponent();

            cols.OpenComponent<DxGridDataColumn>(35);
            cols.AddComponentParameter(36, "Caption", "Firma/Name");
            cols.AddComponentParameter(37, "FieldName", "ci_namestring");
            cols.AddComponentParameter(38, "Width", "100%");
            cols.CloseComponent();

            cols.OpenComponent<DxGridDataColumn>(40);
            cols.AddComponentParameter(41, "Caption", "Land");
            cols.AddComponentParameter(42, "FieldName", "country_name");
            cols.AddComponentParameter(43, "Width", "15rem");
            cols.CloseComponent();
        };

        RenderFragment grid = content =>
        {
            content.OpenComponent<DxGrid>(19);
            content.AddComponentParameter(20, "AllowSelectRowByClick", true);
            content.AddComponentParameter(21, "CssClass", "pdm-grid");
            content.AddComponentParameter(22, "Data", AddressData);
            content.AddComponentParameter(23, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
            content.AddComponentParameter(24, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
            content.AddComponentParameter(25, "FocusedRowEnabled", true);
            content.AddComponentParameter(26, "PageSize", 10);
            // With AllowSelectRowByClick, a click selects the row and Single mode keeps at most
            // one row selected. ContactDetails follows the focused row, not the selection.
            content.AddComponentParameter(27, "SelectionMode", GridSelectionMode.Single);
            // For example, 25 addresses turn virtual scrolling on; 10 or fewer, including the
            // empty list of the first render, keep it off and the grid pages by 10.
            content.AddComponentParameter(28, "VirtualScrollingEnabled", AddressData.Count > 10);
            content.AddAttribute(29, "Columns", columns);
            content.AddComponentReferenceCapture(44, reference => GridReference = (DxGrid)reference);
            content.CloseComponent();
        };

        RenderFragment viewBody = body =>
        {
            body.OpenComponent<DxLoadingPanel>(11);
            body.AddComponentParameter(12, "ApplyBackgroundShading", true);
            body.AddComponentParameter(13, "IndicatorAreaVisible", false);
            body.AddComponentParameter(14, "IsContentBlocked", true);
            body.AddComponentParameter(15, "Text", Localizer["AddressesAreLoading"].Value);
            body.AddComponentParameter(16, "Visible", isLoading);
            // Two-way binding of isLoading: the panel reads it through Visible and reports its own
            // changes back through VisibleChanged.
            body.AddComponentParameter(17, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { isLoading = value; }));
            body.AddAttribute(18, "ChildContent", grid);
            body.CloseComponent();
            // The focused contact's details show beside the list.
            body.OpenComponent<ContactDetails>(45);
            body.AddComponentParameter(46, "SingleContact", SingleContactReference);
            body.CloseComponent();
        };

        // ViewLayout receives the header button and the panel-plus-details body as render
        // fragments, and the headline comes from the "CustomerOverview" resource key.
        builder.OpenComponent<ViewLayout>(0);
        builder.AddComponentParameter(1, "OffsetY", (double?)8);
        builder.AddComponentParameter(2, "ViewHeaderInline", true);
        builder.AddComponentParameter(3, "ViewHeadline", Localizer["CustomerOverview"].Value);
        builder.AddAttribute(4, "ViewActions", viewActions);
        builder.AddAttribute(10, "ViewBody", viewBody);
        builder.CloseComponent();
    }
}

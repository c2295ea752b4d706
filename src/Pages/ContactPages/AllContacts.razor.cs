/*
 * Loads the project address list from the web API once, when the page initializes. The addresses
 * are shown in a DevExpress grid under a loading panel, with a details component for the focused
 * row beside it. OnInitializedAsync fills AddressData and clears isLoading, and BuildRenderTree
 * reads both, so each render shows how far loading has got. Focusing a grid row goes through
 * OnFocusedRowChanged into SingleContactReference, which is passed to ContactDetails on the next
 * render. The header button publishes a new-contact tab request through ContactService and does
 * not change this page.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components.Contacts;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using pdmBusinessLogic.Views.Projects;

namespace DorlaBex.Pages.ContactPages;

public class AllContacts : ComponentBase
{
    /// <summary>
    /// Starts true so the very first render, which Blazor makes while the web API call is still
    /// being awaited, already shows the loading panel.
    /// </summary>
    private bool isLoading = true;
    [Inject]
    public ContactService ContactService { get; set; } = null!;

    private CancellationTokenSource cancellationTokenSource = new();
    /// <summary>
    /// Starts as an empty ProjectAdress so ContactDetails receives an object, not null, before any
    /// row has been focused.
    /// </summary>
    private ProjectAdress SingleContactReference = new ProjectAdress();

    protected override async Task OnInitializedAsync()
    {
        isLoading = true;
        // Assigned before the first await because Blazor renders while OnInitializedAsync is
        // suspended. BuildRenderTree reads AddressData.Count in that render, which would throw on
        // the still-null auto-property without this empty list.
        AddressData = new List<pdmBusinessLogic.Views.Projects.ProjectAdress>();
        // The list is replaced by whatever the web API returns, or by an empty list when the call
        // returns null.
        AddressData = await DataService.GetDataFromWebApiWithParams<List<pdmBusinessLogic.Views.Projects.ProjectAdress>>("/project/addresses") ?? new List<pdmBusinessLogic.Views.Projects.ProjectAdress>(); ;
        Logger.Info("------> OnInitializedAsync Contacts.razor (before checking AddressData on null and > 0): " + AddressData.Count.ToString());

        // The loading panel is cleared here when at least one address came back; otherwise it is
        // cleared after this block.
        if (AddressData is not null && AddressData.Count > 0)
        {
            Logger.Info("------> OnInitializedAsync Contacts.razor (before trying to select row): " + AddressData.Count.ToString());
            // Keeps the panel up for 1.5 seconds after the data has arrived. StateHasChanged then
            // re-renders with the panel hidden, before the method finishes.
            await Task.Delay(1500);

            isLoading = false;
            StateHasChanged();
        }

        isLoading = false;

        await base.OnInitializedAsync();
    }



    private void OnAddContact()
    {
        // Only publishes a tab request on ContactService.ContactTabSubject, with Name "NewContact"
        // and Type EContactTabType.New. Nothing on this page reacts to it.
        ContactService.ContactTabSubject.Next(new()
        {
            Name = "NewContact",
            Type = EContactTabType.New
        });
    }

    /// <summary>
    /// Set from the DxGrid in BuildRenderTree through AddComponentReferenceCapture, so it holds a
    /// value only after the grid has rendered once.
    /// </summary>
    private IGrid GridReference { get; set; }
    [Inject] private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;
    private List<pdmBusinessLogic.Views.Projects.ProjectAdress> AddressData { get; set; }

    /// <summary>
    /// The as-cast leaves SingleContactReference null when the focused item is not a ProjectAdress,
    /// and the log line below then dereferences it.
    /// </summary>
    private void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
    {
        Logger.Info("------> OnFocusedRowChanged:  before if ");
        // When the event or its DataItem is null, the previous address stays in
        // SingleContactReference and therefore in ContactDetails.
        if (e is not null && e.DataItem is not null)
        {
            SingleContactReference = e.DataItem as ProjectAdress;

            Logger.Info("------> OnFocusedRowChanged:  e.DataItem" + SingleContactReference.ci_namestring + "================++++++++++++++++++++++++");
        }
    }

    /// <summary>
    /// Each integer passed to the Open/Add calls is a Blazor sequence number that the renderer uses
    /// to match frames between renders, so these must stay fixed per call site.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderFragment viewActions = actions =>
        {
            actions.OpenComponent<DxButton>(5);
            // Because the callback is created with this as its receiver, Blazor re-renders this
            // page after OnAddContact runs.
            actions.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddContact));
            actions.AddComponentParameter(7, "IconCssClass", "ph-thin ph-plus");
            actions.AddComponentParameter(8, "IconPosition", ButtonIconPosition.BeforeText);
            actions.AddComponentParameter(9, "RenderStyle", ButtonRenderStyle.Primary);
            actions.AddComponentParameter(10, "Text", Localizer["AddContact"].Value);
            actions.CloseComponent();
        };

        RenderFragment columns = cols =>
        {
            cols.OpenComponent<DxGridDataColumn>(29);
            // Captions are literal strings, while the headline, button text and loading text come
            // from Localizer. FieldName is matched by name against a ProjectAdress property.
            cols.AddComponentParameter(30, "Caption", "Vorname");
            cols.AddComponentParameter(31, "FieldName", "ci_firstnames");
            cols.AddComponentParameter(32, "Width", "10rem");
            cols.CloseComponent();

            cols.OpenComponent<DxGridDataColumn>(34);
            cols.AddComponentParameter(35, "Caption", "Firma/Name");
            cols.AddComponentParameter(36, "FieldName", "ci_namestring");
            cols.AddComponentParameter(37, "Width", "100%");
            cols.CloseComponent();

            cols.OpenComponent<DxGridDataColumn>(39);
            cols.AddComponentParameter(40, "Caption", "Land");
            cols.AddComponentParameter(41, "FieldName", "country_name");
            cols.AddComponentParameter(42, "Width", "15rem");
            cols.CloseComponent();
        };

        RenderFragment grid = content =>
        {
            content.OpenComponent<DxGrid>(20);
            content.AddComponentParameter(21, "AllowSelectRowByClick", true);
            content.AddComponentParameter(22, "CssClass", "pdm-grid");
            // Passes whatever list AddressData holds at render time. Since OnInitializedAsync
            // replaces the list rather than filling it, renders after loading hand the grid the
            // new list.
            content.AddComponentParameter(23, "Data", AddressData);
            content.AddComponentParameter(24, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
            content.AddComponentParameter(25, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
            content.AddComponentParameter(44, "FocusedRowEnabled", true);
            content.AddComponentParameter(26, "PageSize", 10);
            // Recomputed on every render. With 11 addresses it is true; with 10 or fewer,
            // including the empty list of the first render, it is false and the grid pages by 10.
            content.AddComponentParameter(27, "VirtualScrollingEnabled", AddressData.Count > 10);
            content.AddAttribute(28, "Columns", columns);
            content.AddComponentReferenceCapture(43, reference => GridReference = (DxGrid)reference);
            content.CloseComponent();
        };

        RenderFragment viewBody = body =>
        {
            body.OpenComponent<DxLoadingPanel>(12);
            body.AddComponentParameter(13, "ApplyBackgroundShading", true);
            body.AddComponentParameter(14, "IndicatorAreaVisible", false);
            body.AddComponentParameter(15, "IsContentBlocked", true);
            body.AddComponentParameter(16, "Text", Localizer["AddressesAreLoading"].Value);
            // Bound both ways: Visible reads isLoading, and VisibleChanged writes back whatever
            // the panel reports.
            body.AddComponentParameter(17, "Visible", isLoading);
            body.AddComponentParameter(18, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { isLoading = value; }));
            body.AddAttribute(19, "ChildContent", grid);
            body.CloseComponent();
            // The focused contact's details show beside the list.
            body.OpenComponent<ContactDetails>(45);
            // Read again on every render, so after a focus change ContactDetails receives the
            // newly focused address.
            body.AddComponentParameter(46, "SingleContact", SingleContactReference);
            body.CloseComponent();
        };

        builder.OpenComponent<ViewLayout>(0);
        builder.AddComponentParameter(1, "OffsetY", (double?)8);
        builder.AddComponentParameter(2, "ViewHeaderInline", true);
        builder.AddComponentParameter(3, "ViewHeadline", Localizer["AllContacts"].Value);
        builder.AddAttribute(4, "ViewActions", viewActions);
        builder.AddAttribute(11, "ViewBody", viewBody);
        builder.CloseComponent();
    }
}

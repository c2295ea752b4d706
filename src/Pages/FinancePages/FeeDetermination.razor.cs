/*
 * Code-behind for a Blazor page that lists fee-determination offers in a DevExpress grid, filters
 * them by status, and edits header and footer text in rich-edit documents. OnInitializedAsync
 * fills a map from status codes to localized names, seeds the document byte arrays, loads offers
 * from "/finance/offers" through DataService, and then clears _isLoading. The status filter state
 * is one flags field, options. SelectAllState, the per-status bool properties and SetOption all
 * write it and then call ApplyOptionFilter, which sets an InOperator on PersonGrid. The row
 * handler opens a finance tab through FinanceService, and the snippet dialogs copy the chosen
 * snippet's text into the header or footer bytes when closed.
 */
using System.Linq.Expressions;
using System.Text;
using System.Web;
using DevExpress.Blazor;
using DevExpress.Blazor.RichEdit;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpressHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using pdmBusinessLogicWeb.Views.Finance;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Components.Filter;


namespace DorlaBex.Pages.FinancePages;


public partial class FeeDetermination
{

    /// <summary>
    /// Holds documentContent decoded back into a string; OnInitializedAsync sets it and uses it
    /// only for logging.
    /// </summary>
    private string documentContentAsString = "";

    /// <summary>
    /// ToggleIsOpen changes only the values of these two fixed keys, so at most one of them is true
    /// at a time.
    /// </summary>
    private readonly Dictionary<string, bool> _dIsToggleOpen = new Dictionary<string, bool>
    {
        { "Favorites", false },
        { "AllFolders", false },
    };


    private string TextValue { get; set; } = "";
    private string InitTextValue { get; set; } = "Dies ist ein Mustertext für das address Control ";

    private int ActiveTabIndex { get; set; } = 1;

    private DevExpress.Blazor.RichEdit.Document documentAPIHeader;

    private DevExpress.Blazor.RichEdit.Document documentAPIFooter;

    /// <summary>
    /// Starts true so the page shows its loading state until OnInitializedAsync has finished its
    /// fetch.
    /// </summary>
    private bool _isLoading = true;
    private bool IsFeeDeterminationDetailsView = true;

    public string SearchStringText = "";

    private void OnSearchOfferClick()
    {

    }

    /// <summary>
    /// Switches between the two offer views: true selects the details view, false the other one.
    /// </summary>
    private void ToggleOffersView(bool isDetailsView)
    {
        IsFeeDeterminationDetailsView = isDetailsView;
    }

    /*
     * 
     * Dialog Snippet Handling Start
     * 
    */
    private bool windowVisibleHeader = false;
    private bool windowVisibleFooter = false;

    /// <summary>
    /// Both snippets start with placeholder text; the close callbacks encode whichever snippet is
    /// selected when the dialog closes.
    /// </summary>
    private Snippet SelectedHeaderSnippet { get; set; } = new Snippet { Id = 4, Text = "iniwert header" };

    private Snippet SelectedFooterSnippet { get; set; } = new Snippet { Id = 4, Text = "iniwert footer" };

    // Root text depending on shown state.
    string GetButtonTextHeader()
    {
        // The label says "open" while the window is hidden and "close" while it is shown.
        return !windowVisibleHeader ? "Textbausteinfenster Kopftext öffnen" : "Textbausteinfenster Kopftext schließen";
    }
    string GetButtonTextFooter()
    {
        return !windowVisibleFooter ? "Textbausteinfenster Fußtext öffnen" : "Textbausteinfenster Fußtext schließen";
    }
    async Task TogglePopupVisibilityAsyncHeader()
    {
    }
    async Task TogglePopupVisibilityAsyncFooter()
    {
    }

    /// <summary>
    /// Only stores the snippet and returns an already-finished task; the header text changes only
    /// later, in CloseCallbackHeader.
    /// </summary>
    async Task SelectedHeaderSnippetUpdate(Snippet snippet)
    {
        SelectedHeaderSnippet = snippet;
        await Task.CompletedTask;
    }
    async Task SelectedFooterSnippetUpdate(Snippet snippet)
    {
        SelectedFooterSnippet = snippet;
        await Task.CompletedTask;
    }
    // Hides the popup when a close button is clicked.
    public void CloseCallbackHeader()
    {
        // Replaces the header bytes with the UTF-8 encoding of the snippet text; a null Text makes
        // Encoding.GetBytes throw ArgumentNullException.
        documentHeaderContent = Encoding.UTF8.GetBytes(SelectedHeaderSnippet.Text);
        windowVisibleHeader = false;
    }
    /// <summary>
    /// Hides the header window and leaves documentHeaderContent unchanged, which discards the
    /// selection.
    /// </summary>
    public void CancelCallbackHeader()
    {
        windowVisibleHeader = false;
    }

    public void CloseCallbackFooter()
    {
        // The selection it reads may still be null.
        documentFooterContent = Encoding.UTF8.GetBytes(SelectedFooterSnippet.Text);
        windowVisibleFooter = false;
    }

    /// <summary>
    /// The last selection reported by the editor; it stays null until OnSelectionChanged runs once.
    /// </summary>
    private Selection? richSelection { get; set; } = null;


    /// <summary>
    /// Only stores the new selection; an OperationCanceledException is written to the console
    /// rather than rethrown.
    /// </summary>
    private async Task OnSelectionChanged(Selection newSelection)
    {
        try
        {
            richSelection = newSelection;

        }
        catch (OperationCanceledException ex)
        {
            Console.WriteLine("OperationCanceledException thrown with message: " + ex.Message);
        }
    }
    public void CancelCallbackFooter()
    {
        windowVisibleFooter = false;
    }

    /*
    * 
    * Dialog Snippet Handling End   
    * 
    */


    [Inject] public IAccountService AccountService { get; set; } = null!;
    [Inject] public HttpClient Http { get; set; } = null!;
    [Inject] public IGlobalService GlobalService { get; set; } = null!;
    [Parameter] public string StateCssClass { get; set; }

    private string OfferBodyCaption = "-- Angebot --";

    /// <summary>
    /// A separately constructed instance, not the injected GlobalService.
    /// </summary>
    private IGlobalService gs = new GlobalService();


    /// <summary>
    /// While this is false, StatusFilter renders nothing.
    /// </summary>
    private bool _isStatusFilterVisible;

    /// <summary>
    /// The status filter the funnel button opens, set through SelectAllState and SetOption below.
    /// </summary>
    private RenderFragment StatusFilter => builder =>
    {
        if (!_isStatusFilterVisible) return;
        // Passes the current tri-state value, a setter lambda, the flags and SetOption, so the
        // filter component can both read the state and change it.
        OfferStatusFilter.Render(builder, this, Localizer, SelectAllState, value => SelectAllState = value, options, SetOption);
    };

    private byte[] documentContent { get; set; }
    private byte[] documentHeaderContent { get; set; }
    private byte[] documentFooterContent { get; set; }
    private IGrid PositionGridReference { get; set; }
    private int FocusedRowVisibleIndex { get; set; }
    /// <summary>
    /// Maps the flags to a tri-state checkbox: None gives false, All gives true, and any partial
    /// mix gives null. Setting null leaves options unchanged but still reapplies the grid filter.
    /// </summary>
    private bool? SelectAllState
    {
        get
        {
            return options switch
            {
                EOfferStateOptions.None => false,
                EOfferStateOptions.All => true,
                _ => null
            };
        }
        set
        {
            if (value.HasValue)
                options = value.Value ? EOfferStateOptions.All : EOfferStateOptions.None;
            ApplyOptionFilter("Status", options);
        }
    }
    /// <summary>
    /// Each status property reads one flag, and its setter goes through SetOption, so every
    /// checkbox change also refilters the grid.
    /// </summary>
    private bool Draft
    {
        get => options.HasFlag(EOfferStateOptions.Draft);
        set => SetOption(value, EOfferStateOptions.Draft);
    }
    private bool InProgress
    {
        get => options.HasFlag(EOfferStateOptions.InProgress);
        set => SetOption(value, EOfferStateOptions.InProgress);
    }
    private bool Received
    {
        get => options.HasFlag(EOfferStateOptions.Received);
        set => SetOption(value, EOfferStateOptions.Received);
    }
    private bool Charged
    {
        get => options.HasFlag(EOfferStateOptions.Charged);
        set => SetOption(value, EOfferStateOptions.Charged);
    }
    private bool PartlyCharged
    {
        get => options.HasFlag(EOfferStateOptions.PartlyCharged);
        set => SetOption(value, EOfferStateOptions.PartlyCharged);

    }
    private bool Rejected
    {
        get => options.HasFlag(EOfferStateOptions.Rejected);
        set => SetOption(value, EOfferStateOptions.Rejected);
    }

    /// <summary>
    /// OR sets the flag and AND-NOT clears it. For example, with options Draft|Received,
    /// SetOption(false, Draft) leaves only Received, and the grid is then filtered to Received.
    /// </summary>
    private void SetOption(bool value, EOfferStateOptions enumValue)
    {
        if (value)
        {
            options = options | enumValue;
        }
        else
        {
            options = options & ~enumValue;
        }
        ApplyOptionFilter("Status", options);
    }
    /// <summary>
    /// Starts as All, so the grid begins unfiltered and SelectAllState reads true.
    /// </summary>
    private EOfferStateOptions options = EOfferStateOptions.All;

    private void ToggleDebugFlag()
    {

    }
    /// <summary>
    /// Sets the matching key to true and every other key to false. An unknown key closes all of
    /// them.
    /// </summary>
    private void ToggleIsOpen(string openToggleKey)
    {
        foreach (var kvp in _dIsToggleOpen)
        {
            if (kvp.Key == openToggleKey)
                _dIsToggleOpen[openToggleKey] = true;
            else
                _dIsToggleOpen[kvp.Key] = false;
        }
    }

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    private object? Data { get; set; } = null!;

    private string SearchText { get; set; } = null!;

    private string GridSearchText { get; set; } = null!;
    /// <summary>
    /// Target of ApplyOptionFilter. While it is null, the flags still change but no grid filter is
    /// set.
    /// </summary>
    private IGrid PersonGrid { get; set; } = null!;

    /// <summary>
    /// True once AccountService reports a user.
    /// </summary>
    public bool LoggedIn
    {
        get { return AccountService.User != null; }
    }

    /// <summary>
    /// The InOperator is built from the set flags and applied to the grid.
    /// </summary>
    private void ApplyOptionFilter(string columnName, EOfferStateOptions options)
    {
        // Builds the operand list for the flags currently set in options.
        var operands = EnumUtils.GetFilterCriteriaFromEnum(options);
        // With All the grid gets no filter: the IN values would leave out Pending (0) and mixed states.
        var filter = options == EOfferStateOptions.All ? null : new InOperator(columnName, operands);
        // The null-conditional call makes this a no-op until the grid reference is assigned.
        PersonGrid?.SetFilterCriteria(filter);
    }

    private async Task NewItem_Click()
    {
    }
    private async Task EditItem_Click()
    {
    }

    private void DeleteItem_Click()
    {
    }




    /// <summary>
    /// Cancels the page's token source before navigating to /finance; forceLoad false keeps
    /// navigation inside the running app.
    /// </summary>
    private void OnYesClick()
    {
        // Logic for the "Yes" action
        Logger.Info("OnYesClick before cancellation");
        cancellationTokenSource.Cancel();

        Logger.Info("OnYesClick before cancellation");
        NavigationManager.NavigateTo("/finance", forceLoad: false);
    }

    private void OnNoClick()
    {
    }
    private async Task OnFocusedPositionRowChanged(GridFocusedRowChangedEventArgs e)
    {
        await Task.CompletedTask;

    }

    /// <summary>
    /// Fills the StatusUnbound column with the localized name for the row's Status code.
    /// </summary>
    private void OfferDataUnboundColumnData(GridUnboundColumnDataEventArgs e)
    {
        if (e.FieldName == "StatusUnbound")
        {
            // This conversion runs outside the try. A null value converts to 0 and shows as
            // Pending.
            int staus = Convert.ToInt32(e.GetRowValue("Status"));
            string col = "not defined";
            try
            {
                // A code without an entry, such as a combined 3, throws KeyNotFoundException,
                // which the catch turns into "not defined".
                col = _dOfferStateOptions[staus];
            }
            catch
            {
                col = "not defined";
            }
            e.Value = col;
        }
    }

    /// <summary>
    /// Casts the code to the flags enum and picks a chip color. For example, InProgress gives Warn,
    /// and None or Rejected give Danger. Any combination of two or three of Draft, InProgress and
    /// Received gives Secondary, as do a null code and every unlisted value.
    /// </summary>
    private static EColor GetChipColor(int? statusCode)
    {
        return (EOfferStateOptions?)statusCode switch
        {
            EOfferStateOptions.Draft | EOfferStateOptions.InProgress or EOfferStateOptions.Draft | EOfferStateOptions.Received or EOfferStateOptions.InProgress | EOfferStateOptions.Received or EOfferStateOptions.Draft | EOfferStateOptions.InProgress | EOfferStateOptions.Received => EColor.Secondary,
            EOfferStateOptions.None => EColor.Danger,
            EOfferStateOptions.Draft => EColor.Secondary,
            EOfferStateOptions.InProgress => EColor.Warn,
            EOfferStateOptions.Received => EColor.Info,
            EOfferStateOptions.Charged => EColor.Success,
            EOfferStateOptions.PartlyCharged => EColor.Info,
            EOfferStateOptions.Rejected => EColor.Danger,
            _=> EColor.Secondary,
        };
    }


    /// <summary>
    /// Publishes a FeeDetermination tab for the clicked row. Its Id comes from the row's Id column,
    /// and its Name is the localized label, a colon and the row's Subject.
    /// </summary>
    private async Task OnFocusedRowChanged(GridRowClickEventArgs args)
    {

        FinanceService.FinanceTabSubject.Next(new Shared.Models.Tabs.FinanceTab() { Id = $"{args.Grid.GetRowValue(args.VisibleIndex, "Id")}", Name = $"{Localizer["FeeDetermination"]}: {args.Grid.GetRowValue(args.VisibleIndex, "Subject")}", Type = EFinanceTabType.FeeDetermination });

    }

    /// <summary>
    /// Filled once in OnInitializedAsync and read only by OfferDataUnboundColumnData.
    /// </summary>
    private readonly Dictionary<int, string> _dOfferStateOptions = new Dictionary<int, string>();

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    protected override async Task OnInitializedAsync()
    {
        _isLoading = true;
        // The keys are 0 and single powers of two, so only single-status codes get a name; Add
        // throws if a key is already present.
        _dOfferStateOptions.Add(0, Localizer.GetString("Pending"));
        _dOfferStateOptions.Add(1, Localizer.GetString("Draft"));
        _dOfferStateOptions.Add(2, Localizer.GetString("InProgress"));
        _dOfferStateOptions.Add(4, Localizer.GetString("Received"));
        _dOfferStateOptions.Add(8, Localizer.GetString("Charged"));
        _dOfferStateOptions.Add(16, Localizer.GetString("PartlyCharged"));
        _dOfferStateOptions.Add(32, Localizer.GetString("Rejected"));

        bool validonly = true;

        string constantString = "This is demo Addresstext for an offer -- " +
           "This is demo Addresstext for an offer -- " +
            "This is demo Addresstext for an offer -- ";

        // Fill the byte array with the converted constant string
        documentContent = ByteArrayUtils.FillByteArrayWithConstantString(constantString);


        documentContentAsString = ByteArrayUtils.ConvertByteArrayToString(documentContent);

        Logger.Info("DocumentContent: " + documentContentAsString);

        // The header and footer start with placeholder words, which the snippet dialogs later
        // replace.
        documentHeaderContent = ByteArrayUtils.FillByteArrayWithConstantString("Header");

        documentFooterContent = ByteArrayUtils.FillByteArrayWithConstantString("Footer");

        // An empty parameter array, so the request carries no extra parameters.
        DataService.DataServiceParameter[] parameters =
        {
        };

        // The fetch result replaces the initial empty list and may be null.
        OfferData = await DataService.GetDataFromWebApiWithParams<List<Offer_Web>>("/finance/offers", parameters);

        // The loading panel is lifted whether or not a list arrived.
        if (OfferData == null)
        {
            Logger.Info("noch null");
        }
        else
        {
            // Logged only when a list arrived, with its row count.
            Logger.Info("OnParametersSetAsync OfferData.Count: " + OfferData.Count.ToString());
        }
        _isLoading = false;

        await base.OnInitializedAsync();
    }
    /// <summary>
    /// Expects both Document fields to be set. Each group of four AddTextAsync calls sits between
    /// BeginUpdate and EndUpdate, so the editor treats it as one batched update.
    /// </summary>
    private async Task InitializeDocument()
    {

        documentAPIHeader.BeginUpdate(true);
        await documentAPIHeader.AddTextAsync(text: "Dies ist ein im Header addierter Text 1 von Jonas!");
        await documentAPIHeader.AddTextAsync(text: "Dies ist ein im Header addierter Text 2 von Jonas!");
        await documentAPIHeader.AddTextAsync(text: "Dies ist ein im Header addierter Text 3 von Jonas!");
        await documentAPIHeader.AddTextAsync(text: "Dies ist ein im Header addierter Text 4 von Jonas!");
        documentAPIHeader.EndUpdate();

        documentAPIFooter.BeginUpdate(true);
        await documentAPIFooter.AddTextAsync(text: "Dies ist ein im Footer addierter Text 1 von Jonas!");
        await documentAPIFooter.AddTextAsync(text: "Dies ist ein im Footer addierter Text 2 von Jonas!");
        await documentAPIFooter.AddTextAsync(text: "Dies ist ein im Footer addierter Text 3 von Jonas!");
        await documentAPIFooter.AddTextAsync(text: "Dies ist ein im Footer addierter Text 4 von Jonas!");
        documentAPIFooter.EndUpdate();
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    [Inject]
    private FinanceService FinanceService { get; set; } = null!;

    /// <summary>
    /// One source for the page's lifetime, cancelled by OnYesClick.
    /// </summary>
    private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();


    /// <summary>
    /// Starts as an empty list so the grid has data before the fetch returns.
    /// </summary>
    private List<Offer_Web> OfferData { get; set; } = new List<Offer_Web>();

    private List<OfferItem_Web> OfferItems { get; set; } = new List<OfferItem_Web>();

    private Offer_Web SingelOfferReference = new Offer_Web();

    private async void InitializeDocumentOLD()
    {
        try
        {
        }
        catch (OperationCanceledException ex)
        {
            Console.WriteLine("OperationCanceledException thrown with message: " + ex.Message);
        }
    }

    /// <summary>
    /// Logs the current ShouldRender result, then queues StateHasChanged on the renderer's
    /// dispatcher through InvokeAsync.
    /// </summary>
    private void OnToggleClick()
    {
        Logger.Info("render " + ShouldRender().ToString());
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Returns unescaped markup. Male and female get a person icon with a German title, in a
    /// different color for each, and any other value returns plain text.
    /// </summary>
    public MarkupString GetIdentityTypeIconHtml(EIdentityType identitytype)
    {
        string username = "";
        switch (identitytype)
        {
            case EIdentityType.male:
                username = "<span class='oi oi-person text-primary py-1 px-2' title='Herr'></span>";
                break;

            case EIdentityType.female:
                username = "<span class='oi oi-person text-danger py-1 px-2' title='Frau'></span>";
                break;

            default:
                username = "Unkown IdentityType";
                break;
        }


        return new MarkupString(username);
    }

    /// <summary>
    /// Hands the editor toolbar to RichEditHelper together with the page localizer.
    /// </summary>
    private void OnCustomizeToolbar(DevExpress.Blazor.Office.IToolbar model)
    {
        RichEditHelper.CustomizeToolbar(model, Localizer);
    }
}

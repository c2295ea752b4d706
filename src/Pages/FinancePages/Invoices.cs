/*
 * Renders the invoices page as a Blazor component: a ViewLayout whose header holds a search box, a
 * funnel button that shows the status filter, a create button and two view toggles, and whose body
 * wraps a DevExpress grid of Offer_Web rows in a loading panel. OnInitializedAsync fills the
 * status-caption dictionary, then loads the rows from "/finance/offers" and lifts the loading
 * panel. The status filter keeps its state in the flags field options, and the checkbox
 * properties, SelectAllState and SetOption all end in ApplyOptionFilter. ApplyOptionFilter pushes
 * criteria to the grid reference captured during rendering. Clicking a row publishes a FinanceTab
 * through FinanceService, and separate fields hold header and footer rich-edit snippets as byte
 * arrays.
 */
#pragma warning disable 1591

namespace DorlaBex.Pages.FinancePages
{
    #region Using directives
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Linq.Expressions;
    using global::System.Net.Http;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Authorization;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::Microsoft.AspNetCore.Components.Routing;
    using global::Microsoft.AspNetCore.Components.Web;
    using global::Microsoft.JSInterop;
    using global::Microsoft.Extensions.Localization;
    using global::DevExpress.Blazor;
    using global::DevExpress.Blazor.RichEdit;
    using DorlaBex;
    using DorlaBex.Shared.Layouts;
    using DorlaBex.Shared.Services;
    using DorlaBex.Shared.Interfaces;
    using DorlaBex.Shared.Enums;
    using DorlaBex.Shared.Extensions;
    using DorlaBex.Shared.Components;
    using DorlaBex.Shared.Components.Filter;
    using DevExpress.Data.Filtering;
    using System.Threading;
    using DorlaBex.Shared.Utils;
    using pdmBusinessLogicWeb.Views.Finance;
    using DorlaBex.Shared.Models;
    #endregion

    public class Invoices : ComponentBase
    {
        #region Private Fields
        /// <summary>
        /// Starts true so the first render shows the blocking loading panel; OnInitializedAsync
        /// clears it after the fetch, and the panel's VisibleChanged callback can also write it
        /// back.
        /// </summary>
        private bool _isLoading = true; // Control visibility of the loading indicator
        /// <summary>
        /// Set only by ToggleOffersView from the two icon buttons; the header render reads it to
        /// mark which of them carries data-active.
        /// </summary>
        private bool IsFeeDeterminationDetailsView = true;
        /// <summary>
        /// Bound to the search DxTextBox with OnInput binding, so it changes on every keystroke and
        /// also decides whether the magnifier button is enabled.
        /// </summary>
        public string SearchStringText = "";
        /// <summary>
        /// InitializeDocument calls BeginUpdate and AddTextAsync on these without null checks, so
        /// both must hold a document before that method runs.
        /// </summary>
        DevExpress.Blazor.RichEdit.Document documentAPIHeader;
        DevExpress.Blazor.RichEdit.Document documentAPIFooter;

        private void OnSearchOfferClick()
        {

        }


        /// <summary>
        /// Only flips the flag; the click EventCallback re-renders the component, which moves the
        /// data-active marker to the other button.
        /// </summary>
        private void ToggleOffersView(bool isDetailsView)
        {
            IsFeeDeterminationDetailsView = isDetailsView;
        }

        /// <summary>
        /// Read by GetButtonTextHeader to choose between the open and close caption, and cleared by
        /// both header callbacks.
        /// </summary>
        private bool windowVisibleHeader = false;

        private bool windowVisibleFooter = false;

        /// <summary>
        /// Initial snippet with Id 4 until SelectedHeaderSnippetUpdate replaces it;
        /// CloseCallbackHeader encodes whatever Text it holds at that moment.
        /// </summary>
        private Snippet SelectedHeaderSnippet = new Snippet() { Id = 4, Text = "iniwert header" };

        private Snippet SelectedFooterSnippet = new Snippet() { Id = 4, Text = "iniwert footer" };

        /// <summary>
        /// Returns the close caption while the header snippet window is visible and the open
        /// caption otherwise, so the button text tracks windowVisibleHeader.
        /// </summary>
        private string GetButtonTextHeader()
        {
            var titleHeader = windowVisibleHeader ? "Textbausteinfenster Kopftext schließen" : "Textbausteinfenster Kopftext öffnen";
            return titleHeader;

        }

        private string GetButtonTextFooter()
        {
            var titleFooter = windowVisibleFooter ? "Textbausteinfenster Fußtext schließen" : "Textbausteinfenster Fußtext öffnen";
            return titleFooter;

        }

        private async Task TogglePopupVisibilityAsyncHeader()
        {
        }

        private async Task TogglePopupVisibilityAsyncFooter()
        {
        }

        /// <summary>
        /// Replaces the selected snippet reference; awaiting Task.CompletedTask finishes at once,
        /// so the method runs synchronously despite its async signature.
        /// </summary>
        private async Task SelectedHeaderSnippetUpdate(Snippet snippet)
        {
            SelectedHeaderSnippet = snippet;
            await Task.CompletedTask;
        }

        private async Task SelectedFooterSnippetUpdate(Snippet snippet)
        {
            SelectedFooterSnippet = snippet;
            await Task.CompletedTask;
        }

        /// <summary>
        /// Commits the selection: the snippet text becomes UTF-8 bytes in documentHeaderContent
        /// (for example "abc" gives 3 bytes and "ß" gives 2), then the window is hidden.
        /// </summary>
        public void CloseCallbackHeader()
        {
            documentHeaderContent = System.Text.Encoding.UTF8.GetBytes(SelectedHeaderSnippet.Text);
            this.windowVisibleHeader = false;
        }

        /// <summary>
        /// Hides the header window and leaves documentHeaderContent as it was, so the previous
        /// header bytes stay in place.
        /// </summary>
        public void CancelCallbackHeader()
        {
            this.windowVisibleHeader = false;
        }

        /// <summary>
        /// Replaces documentFooterContent with the UTF-8 bytes of the selected footer snippet; of
        /// the footer callbacks, only CancelCallbackFooter clears windowVisibleFooter.
        /// </summary>
        public void CloseCallbackFooter()
        {
            documentFooterContent = System.Text.Encoding.UTF8.GetBytes(SelectedFooterSnippet.Text);
        }

        private Selection richSelection { get; set; }
        /// <summary>
        /// Stores the latest rich-edit selection in richSelection; the assignment itself cannot
        /// raise the caught OperationCanceledException.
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
            this.windowVisibleFooter = false;
        }
        #endregion




        #region Parameters
        /// <summary>
        /// Parameter a parent can pass in; no other member in this class reads it.
        /// </summary>
        [Parameter]
        public string StateCssClass { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Filled in OnInitializedAsync from a demo string through ByteArrayUtils, and
        /// documentContentAsString keeps its string form for logging.
        /// </summary>
        private byte[] documentContent { get; set; }
        private byte[] documentHeaderContent { get; set; }
        private byte[] documentFooterContent { get; set; }

        #endregion

        #region Private Members
        /// <summary>
        /// Maps a numeric status to its localized caption; OnInitializedAsync fills it with keys 0,
        /// 1, 2, 4, 8, 16 and 32, and any other code is shown as "not defined".
        /// </summary>
        private readonly Dictionary<int, string> _dOfferStateOptions = new Dictionary<int, string>();

        /// <summary>
        /// Flags of the checked statuses; it starts as All, so SelectAllState reads true and
        /// ApplyOptionFilter sends no criteria.
        /// </summary>
        private EOfferStateOptions options = EOfferStateOptions.All;

        /// <summary>
        /// A GlobalService created directly by the component, separate from the injected
        /// GlobalService property.
        /// </summary>
        private IGlobalService gs = new DorlaBex.Shared.Services.GlobalService();

        /// <summary>
        /// Offer Data - Store offer data for the view
        /// </summary>
        private List<Offer_Web> OfferData { get; set; } = new List<Offer_Web>();
        private IGrid PositionGridReference { get; set; }

        /// <summary>
        /// Active Tab Index for Details View of the Offer
        /// </summary>
        private int ActiveTabIndex { get; set; } = 1;
        private int FocusedRowVisibleIndex { get; set; }
        private string TextValue { get; set; } = "";
        private string InitTextValue { get; set; } = "Dies ist ein Mustertext für das address Control ";
        /// <summary>
        /// Holds two toggle keys; ToggleIsOpen keeps at most one of them true.
        /// </summary>
        private readonly Dictionary<string, bool> _dIsToggleOpen = new Dictionary<string, bool>()
        {
            { "Favorites", false }, { "AllFolders", false }
        };
        private List<OfferItem_Web> OfferItems { get; set; } = new List<OfferItem_Web>();

        private string OfferBodyCaption = "-- Angebot --";

        private string documentContentAsString = "";

        /// <summary>
        /// Flipped by the funnel button; while it is false RenderStatusFilter adds nothing to the
        /// render tree.
        /// </summary>
        private bool _isStatusFilterVisible;

        /// <summary>
        /// The status filter the funnel button opens, set through SelectAllState and SetOption below.
        /// </summary>
        private void RenderStatusFilter(RenderTreeBuilder builder)
        {
            if (!_isStatusFilterVisible) return;
            // Hands the filter component the current tri-state value, a setter lambda and
            // SetOption, so every change it makes goes back through options and ApplyOptionFilter.
            OfferStatusFilter.Render(builder, this, Localizer, SelectAllState, value => SelectAllState = value, options, SetOption);
        }

        /// <summary>
        /// Tri-state for the "select all" checkbox: None reads false, All reads true, and any mix
        /// such as Draft with Charged reads null, the indeterminate state.
        /// </summary>
        private bool? SelectAllState
        {
            get
            {
                switch (options)
                {
                    case EOfferStateOptions.None:
                        return false;
                    case EOfferStateOptions.All:
                        return true;
                    default:
                        return null;
                }
            }
            set
            {
                // A null value, for example from an indeterminate checkbox, keeps options
                // unchanged but still re-applies the filter below.
                if (value.HasValue)
                    options = value.Value ? EOfferStateOptions.All : EOfferStateOptions.None;
                ApplyOptionFilter("Status", options);
            }
        }

        /// <summary>
        /// Filter for Draft state Checkbox
        /// </summary>
        private bool Draft
        {
            // Each checkbox property reads one flag from options and writes through SetOption, so
            // all of them share one filter state.
            get => options.HasFlag(EOfferStateOptions.Draft);
            set => SetOption(value, EOfferStateOptions.Draft);
        }

        /// <summary>
        /// Filter for InProgress state Checkbox
        /// </summary>
        private bool InProgress
        {
            get => options.HasFlag(EOfferStateOptions.InProgress);
            set => SetOption(value, EOfferStateOptions.InProgress);
        }

        /// <summary>
        /// Filter for Received state Checkbox
        /// </summary>
        private bool Received
        {
            get => options.HasFlag(EOfferStateOptions.Received);
            set => SetOption(value, EOfferStateOptions.Received);
        }

        /// <summary>
        /// Filter for Charged state Checkbox
        /// </summary>
        private bool Charged
        {
            get => options.HasFlag(EOfferStateOptions.Charged);
            set => SetOption(value, EOfferStateOptions.Charged);
        }

        /// <summary>
        /// Filter for PartlyCharged state Checkbox
        /// </summary>
        private bool PartlyCharged
        {
            get =>
                options.HasFlag(EOfferStateOptions.PartlyCharged);
            set => SetOption(value, EOfferStateOptions.PartlyCharged);
        }

        /// <summary>
        /// Filter for Rejected state Checkbox
        /// </summary>
        private bool Rejected
        {
            get =>
                options.HasFlag(EOfferStateOptions.Rejected);
            set => SetOption(value, EOfferStateOptions.Rejected);
        }

        /// <summary>
        /// Cancelled in OnYesClick just before navigating away from the page.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// SingelOfferReference - Reference to the selected Offer Object for Details View
        /// </summary>
        private Offer_Web SingelOfferReference = new Offer_Web();
        #endregion

        /// <summary>
        /// Adds or removes one flag and then re-filters. Example: with Draft | InProgress, checking
        /// Received ORs it in; unchecking Draft then clears it with AND-NOT, leaving InProgress |
        /// Received.
        /// </summary>
        private void SetOption(bool value, EOfferStateOptions enumValue)
        {
            if (value)
                options |= enumValue;
            else
                options &= ~enumValue;
            ApplyOptionFilter("Status", options);
        }

        private void ToggleDebugFlag()
        {

        }

        /// <summary>
        /// Sets the given key true and every other key false; a key that is not in the dictionary
        /// leaves all entries false, because the key must match during the loop to be set.
        /// </summary>
        private void ToggleIsOpen(string openToggleKey)
        {
            foreach (KeyValuePair<string, bool> kvp in _dIsToggleOpen)
            {
                if (kvp.Key == openToggleKey)
                {
                    _dIsToggleOpen[openToggleKey] = true;
                }
                else
                {
                    _dIsToggleOpen[kvp.Key] = false;
                }
            }
        }

        private object Data { get; set; }
        #region Searching
        private string SearchText { get; set; }
        private string GridSearchText { get; set; }
        #endregion

        #region Grid
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree, so it stays null until
        /// the grid has rendered once.
        /// </summary>
        private IGrid PersonGrid { get; set; }
        #endregion


        #region Inject Services and Properties

        [Inject]
        public IAccountService AccountService { get; set; } = null;

        [Inject]
        public FinanceService FinanceService { get; set; } = null;

        [Inject]
        public HttpClient Http { get; set; } = null;

        [Inject]
        public IGlobalService GlobalService { get; set; } = null; 

        [Inject]
        private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null;

        #endregion

        /// <summary>
        /// Filter for LoginPage Component
        /// Checks if a user account exists
        /// </summary>
        public bool LoggedIn
        {
            get
            {
                return AccountService.User != null;
            }
        }

        private void ApplyOptionFilter(string columnName, EOfferStateOptions options)
        {
            // EnumUtils turns the set flags into the value list that the InOperator compares
            // against the given column.
            var values = EnumUtils.GetFilterCriteriaFromEnum(options);
            // With All the grid gets no filter: the IN values would leave out Pending (0) and mixed states.
            var states = options == EOfferStateOptions.All ? null : new InOperator(columnName, values);
            // The null-conditional call means filter changes made before the grid reference is
            // captured only update options; a null criteria leaves the grid unfiltered.
            PersonGrid?.SetFilterCriteria(states);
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
        /// Cancels the page's token source, then navigates to /finance inside the app without a
        /// full reload, adding a history entry because replace is false.
        /// </summary>
        private void OnYesClick()
        {
            Logger.Info("OnYesClick before cancellation");
            cancellationTokenSource.Cancel();
            Logger.Info("OnYesClick before cancellation");
            NavigationManager.NavigateTo($"/finance", forceLoad: false, replace: false);
        }

        private void OnNoClick()
        {
        }

        /// <summary>
        /// Logs the current ShouldRender result and queues StateHasChanged on the renderer's
        /// dispatcher; the returned task is not awaited.
        /// </summary>
        private void OnToggleClick()
        {
            Logger.Info("render " + ShouldRender().ToString());
            InvokeAsync(StateHasChanged);
        }

        private async Task OnFocusedPositionRowChanged(GridFocusedRowChangedEventArgs e)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Supplies the value of the StatusUnbound column only; a call for any other field leaves
        /// e.Value untouched.
        /// </summary>
        private void OfferDataUnboundColumnData(GridUnboundColumnDataEventArgs e)
        {
            if (e.FieldName == "StatusUnbound")
            {
                // Convert.ToInt32 on a null row value gives 0, so a missing status looks up the
                // Pending caption.
                int statusval = Convert.ToInt32(e.GetRowValue("Status"));
                string statusCaption = "not defined";
                try
                {

                    // The indexer throws KeyNotFoundException for an unknown code such as 3; the
                    // catch turns that into "not defined".
                    statusCaption = _dOfferStateOptions[statusval];
                }
                catch
                {
                    statusCaption = "not defined";
                }
                e.Value = statusCaption;
                return;
            }
        }

        /// <summary>
        /// Returns the chip color for an offer status
        /// </summary>
        private static EColor GetChipColor(int? statusCode)
        {
            switch ((EOfferStateOptions?)statusCode)
            {
                case EOfferStateOptions.None:
                    return EColor.Danger;
                case EOfferStateOptions.Draft:
                    return EColor.Secondary;
                case EOfferStateOptions.InProgress:
                    return EColor.Warn;
                case EOfferStateOptions.Received:
                    return EColor.Info;
                case EOfferStateOptions.Charged:
                    return EColor.Success;
                case EOfferStateOptions.PartlyCharged:
                    return EColor.Info;
                case EOfferStateOptions.Rejected:
                    return EColor.Danger;
                default:
                    return EColor.Secondary;
            }
        }

        /// <summary>
        /// Runs on row click and publishes a tab through FinanceTabSubject.Next; for Id 17 and
        /// Subject "Q1" the tab gets Id "17" and Name "&lt;localized Invoices&gt;: Q1", and a null
        /// value becomes an empty string in the interpolation.
        /// </summary>
        private async Task OnFocusedRowChanged(GridRowClickEventArgs args)
        {
            FinanceService.FinanceTabSubject.Next(new DorlaBex.Shared.Models.Tabs.FinanceTab()
            {
                Id = $"{args.Grid.GetRowValue(args.VisibleIndex, "Id")}",
                Name = $"{Localizer["Invoices"]}: {args.Grid.GetRowValue(args.VisibleIndex, "Subject")}",
                Type = EFinanceTabType.Invoices
            });
        }
        #region Lifecycle Methods

        /// <summary>
        /// OnInitialized - Initialize the view
        /// </summary>
        protected override void OnInitialized()
        {
            // Adds nothing to the base initialization; the page's setup happens in
            // OnInitializedAsync.
            base.OnInitialized();
        }

        /// <summary>
        /// OnInitializedAsyc - Initialize the view asynchronously
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            // Dictionary.Add throws on a duplicate key, so these captions rely on Blazor running
            // OnInitializedAsync once per component instance.
            _isLoading = true;

            // Keys 1 to 32 are single bits and 0 stands on its own, matching the values the grid's
            // Status column is looked up by.
            _dOfferStateOptions.Add(0, Localizer.GetString("Pending"));
            _dOfferStateOptions.Add(1, Localizer.GetString("Draft"));
            _dOfferStateOptions.Add(2, Localizer.GetString("InProgress"));
            _dOfferStateOptions.Add(4, Localizer.GetString("Received"));
            _dOfferStateOptions.Add(8, Localizer.GetString("Charged"));
            _dOfferStateOptions.Add(16, Localizer.GetString("PartlyCharged"));
            _dOfferStateOptions.Add(32, Localizer.GetString("Rejected"));

            //Test Document ---------------------------------------------------------------------
            var constantString = "This is demo Addresstext for an offer -- This is demo Addresstext for an offer -- This is demo Addresstext for an offer -- ";

            // Call the method to fill byte array with the constant string
            documentContent = ByteArrayUtils.FillByteArrayWithConstantString(constantString);

            // Outputs the Byte array a string
            documentContentAsString = ByteArrayUtils.ConvertByteArrayToString(documentContent);

            // Logs the demo document text after its round trip through the byte array.
            Logger.Info("DocumentContent: " + documentContentAsString);

            // Placeholder header and footer bytes, later replaced by the snippet text when
            // CloseCallbackHeader or CloseCallbackFooter runs.
            documentHeaderContent = ByteArrayUtils.FillByteArrayWithConstantString("Header");

            documentFooterContent = ByteArrayUtils.FillByteArrayWithConstantString("Footer");

            //-----------------------------------------------------------------------------------
            var parameterList = new DataService.DataServiceParameter[]
            {
            };

            // Until this await returns, the grid renders the initial empty list under the loading
            // panel; a null result is stored as is, which the VirtualScrollingEnabled check guards
            // against.
            OfferData = await DataService.GetDataFromWebApiWithParams<List<Offer_Web>>("/finance/offers", parameterList);

            // The loading panel is lifted whether or not a list arrived.
            if(OfferData == null)
            {
                Logger.Info("noch null");
            }
            else
            {
                Logger.Info("OnParametersSetAsync OfferData.Count: " + OfferData.Count.ToString());
            }
            // Clearing the flag after the await lets the next render hide the panel and show the
            // loaded rows.
            _isLoading = false;
            await base.OnInitializedAsync();
        }

        #endregion

        /// <summary>
        /// Sends four text additions to the header document and then four to the footer document,
        /// each batch wrapped in BeginUpdate and EndUpdate; the sequential awaits keep the texts in
        /// order 1 to 4.
        /// </summary>
        private async Task InitializeDocument()
        {
            documentAPIHeader.BeginUpdate(true);

            // Text formatting
            await documentAPIHeader.AddTextAsync("Dies ist ein im Header addierter Text 1 von Erik!");
            await documentAPIHeader.AddTextAsync("Dies ist ein im Header addierter Text 2 von Erik!");
            await documentAPIHeader.AddTextAsync("Dies ist ein im Header addierter Text 3 von Erik!");
            await documentAPIHeader.AddTextAsync("Dies ist ein im Header addierter Text 4 von Erik!");

            documentAPIHeader.EndUpdate();



            documentAPIFooter.BeginUpdate(true);

            // Text formatting
            await documentAPIFooter.AddTextAsync("Dies ist ein im Footer addierter Text 1 von Erik!");
            await documentAPIFooter.AddTextAsync("Dies ist ein im Footer addierter Text 2 von Erik!");
            await documentAPIFooter.AddTextAsync("Dies ist ein im Footer addierter Text 3 von Erik!");
            await documentAPIFooter.AddTextAsync("Dies ist ein im Footer addierter Text 4 von Erik!");

            documentAPIFooter.EndUpdate();
        }

        /// <summary>
        /// OnParametersSetAsync - Set parameters for the view asynchronously
        /// </summary>
        /// <returns></returns>
        protected override async Task OnParametersSetAsync()
        {
            // Passes straight through to the base; parameter changes trigger no reload here.
            await base.OnParametersSetAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Passes straight through to the base; no JavaScript or document setup runs after
            // rendering.
            await base.OnAfterRenderAsync(firstRender);
        }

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
        #region Gui Functions
        /// <summary>
        /// Function GetIdentityTypeIconHtml
        /// This function generates an icon based on the identity type
        /// It will set an male or female icon
        /// </summary>
        /// <param name="identitytype">eIdentityType</param>
        public MarkupString GetIdentityTypeIconHtml(EIdentityType identitytype)
        {
            var iconString = "";
            switch (identitytype)
            {
                case EIdentityType.male:
                    iconString = "<span class='oi oi-person text-primary py-1 px-2' title='Herr'></span>";
                    break;
                case EIdentityType.female:
                    iconString = "<span class='oi oi-person text-danger py-1 px-2' title='Frau'></span>";
                    break;
                default:
                    iconString = "Unkown IdentityType";
                    break;
            }
            return new MarkupString(iconString);
        }
        #endregion

        #region Event Handlers


        private void OnCustomizeToolbar(DevExpress.Blazor.Office.IToolbar model)
        {
            // Delegates the toolbar layout to the shared RichEditHelper and passes the localizer
            // so the captions can be translated.
            global::DevExpressHelper.RichEditHelper.CustomizeToolbar(model, Localizer);
        }
        #endregion

        #region Rendering

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are written out by hand; each one must stay fixed for its position
            // in the source so Blazor's diff can match elements between renders.
            builder.OpenComponent<ViewLayout>(0);
            builder.AddAttribute(1, "ViewHeadline", (string)Localizer["Invoices"]);
            builder.AddAttribute(2, "OffsetY", (double?)11.25);
            // The header fragment has two groups: the search field with the funnel and status
            // filter, then the create button and the two view toggles.
            builder.AddAttribute(3, "ViewActions", (RenderFragment)(actions =>
            {
                actions.OpenElement(4, "div");
                actions.AddAttribute(5, "class", "pdm-view-header-action-group");

                actions.OpenElement(6, "div");
                actions.AddAttribute(7, "class", "pdm-page-header-start");
                actions.OpenComponent<DxTextBox>(8);
                actions.AddAttribute(9, "BindValueMode", BindValueMode.OnInput);
                actions.AddAttribute(10, "CssClass", "pdm-search-field-dark");
                actions.AddAttribute(11, "NullText", "Durchsuchen...");
                actions.AddAttribute(12, "Text", SearchStringText);
                // TextChanged together with TextExpression does by hand what @bind-Text would
                // generate, keeping SearchStringText in sync with the box.
                actions.AddAttribute(13, "TextChanged", EventCallback.Factory.Create<string>(this, value => SearchStringText = value));
                actions.AddAttribute(14, "TextExpression", (Expression<Func<string>>)(() => SearchStringText));
                actions.AddAttribute(15, "Buttons", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DxEditorButton>(16);
                    buttons.AddAttribute(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnSearchOfferClick));
                    buttons.AddAttribute(18, "CssClass", "pdm-search-btn");
                    // Disables the magnifier button while the search text is null or empty.
                    buttons.AddAttribute(19, "Enabled", !string.IsNullOrEmpty(SearchStringText));
                    buttons.AddAttribute(20, "IconCssClass", "ph-thin ph-magnifying-glass");
                    buttons.AddAttribute(21, "Tooltip", "Search Projects");
                    buttons.CloseComponent();
                }));
                actions.CloseComponent();

                actions.OpenComponent<DxButton>(23);
                actions.AddAttribute(24, "CssClass", "pdm-filter-btn");
                actions.AddAttribute(25, "IconCssClass", "ph-thin ph-funnel pdm-filter-btn-icon");
                actions.AddAttribute(26, "RenderStyle", ButtonRenderStyle.Secondary);
                // Flips the filter's visibility; the EventCallback re-renders the component, so
                // RenderStatusFilter then adds or removes the filter markup.
                actions.AddAttribute(200, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => _isStatusFilterVisible = !_isStatusFilterVisible));
                actions.CloseComponent();
                // The filter is rendered inline in the same container, right after the funnel
                // button.
                RenderStatusFilter(actions);
                actions.CloseElement();

                actions.OpenElement(28, "div");
                actions.AddAttribute(29, "class", "pdm-view-actions");
                actions.OpenComponent<DxButton>(30);
                actions.AddAttribute(31, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, NewItem_Click));
                actions.AddAttribute(32, "IconCssClass", "ph-thin ph-plus");
                actions.AddAttribute(33, "IconPosition", ButtonIconPosition.BeforeText);
                actions.AddAttribute(34, "RenderStyle", ButtonRenderStyle.Primary);
                actions.AddAttribute(35, "Text", (string)Localizer["CreateFile"]);
                actions.CloseComponent();

                actions.OpenComponent<DxButton>(37);
                actions.AddAttribute(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleOffersView(true)));
                actions.AddAttribute(39, "CssClass", "pdm-icon-only-btn");
                // BoolExtension turns the flag into the attribute's string form; the second toggle
                // gets the negated flag, so only one of the two is marked active at a time.
                actions.AddAttribute(40, "data-active", BoolExtension.ConvertToCssString(IsFeeDeterminationDetailsView));
                actions.AddAttribute(41, "IconCssClass", "ph-thin ph-list-dashes");
                actions.CloseComponent();

                actions.OpenComponent<DxButton>(43);
                actions.AddAttribute(44, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleOffersView(false)));
                actions.AddAttribute(45, "CssClass", "pdm-icon-only-btn");
                actions.AddAttribute(46, "data-active", BoolExtension.ConvertToCssString(!IsFeeDeterminationDetailsView));
                actions.AddAttribute(47, "IconCssClass", "ph-thin ph-dots-nine");
                actions.CloseComponent();
                actions.CloseElement();

                actions.CloseElement();
            }));
            builder.AddAttribute(48, "ViewBody", (RenderFragment)(body =>
            {
                body.OpenComponent<DxLoadingPanel>(49);
                body.AddAttribute(50, "ApplyBackgroundShading", true);
                body.AddAttribute(51, "IndicatorAreaVisible", false);
                body.AddAttribute(52, "IsContentBlocked", true);
                body.AddAttribute(53, "Text", (string)Localizer["Honorarermittlungen werden geladen..."]);
                // Visible and VisibleChanged together form a two-way binding to _isLoading, so the
                // panel covers the grid while the rows load.
                body.AddAttribute(54, "Visible", _isLoading);
                body.AddAttribute(55, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => _isLoading = value));
                body.AddAttribute(56, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenComponent<DxGrid>(57);
                    panel.AddAttribute(58, "CssClass", "pdm-grid");
                    // The grid reads OfferData on every render, so rows appear once
                    // OnInitializedAsync assigns the fetched list and the component re-renders.
                    panel.AddAttribute(59, "Data", OfferData);
                    panel.AddAttribute(60, "PageSize", 10);
                    // Click selection is off; row clicks go to OnFocusedRowChanged, which opens a
                    // tab instead of selecting the row.
                    panel.AddAttribute(61, "AllowSelectRowByClick", false);
                    panel.AddAttribute(62, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnFocusedRowChanged));
                    panel.AddAttribute(63, "SelectionMode", GridSelectionMode.Single);
                    panel.AddAttribute(64, "SkeletonRowsEnabled", (bool?)true);
                    // Virtual scrolling is used only above 10 rows: 25 rows give true, 10 give
                    // false, and a null list counts as 0.
                    panel.AddAttribute(65, "VirtualScrollingEnabled", (OfferData?.Count ?? 0) > 10);
                    panel.AddAttribute(66, "EmptyDataAreaTemplate", (RenderFragment<GridEmptyDataAreaTemplateContext>)(context => empty =>
                    {
                        empty.AddMarkupContent(67, "Es konnten keine Honorarermittlungen gefunden werden.");
                    }));
                    panel.AddAttribute(68, "Columns", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<DxGridDataColumn>(69);
                        columns.AddAttribute(70, "Caption", (string)Localizer["CustomerSubject"]);
                        columns.AddAttribute(71, "FieldName", "Subject");
                        columns.AddAttribute(72, "Width", "100%");
                        columns.CloseComponent();

                        columns.OpenComponent<DxGridDataColumn>(74);
                        columns.AddAttribute(75, "Caption", (string)Localizer["Id"]);
                        columns.AddAttribute(76, "FieldName", "Id");
                        columns.AddAttribute(77, "Width", "5rem");
                        columns.CloseComponent();

                        columns.OpenComponent<DxGridDataColumn>(79);
                        columns.AddAttribute(80, "Caption", (string)Localizer["DateCreated"]);
                        columns.AddAttribute(81, "FieldName", "Created");
                        columns.AddAttribute(82, "Width", "10rem");
                        columns.CloseComponent();

                        columns.OpenComponent<DxGridDataColumn>(84);
                        columns.AddAttribute(85, "Caption", (string)Localizer["State"]);
                        columns.AddAttribute(86, "FieldName", "Status");
                        columns.AddAttribute(87, "Width", "7.5rem");
                        // Shows the status as a colored Chip; if DataItem is not an Offer_Web, row
                        // is null and the chip falls back to Secondary.
                        columns.AddAttribute(88, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                        {
                            var row = context.DataItem as Offer_Web;
                            cell.OpenComponent<Chip>(89);
                            cell.AddAttribute(90, "Color", GetChipColor(row?.Status));
                            cell.AddAttribute(91, "ChipBody", (RenderFragment)(chip =>
                            {
                                // A null status is looked up as key 0, the Pending caption; a code
                                // missing from the dictionary shows "not defined".
                                chip.AddContent(92, _dOfferStateOptions.TryGetValue(row?.Status ?? 0, out var statusCaption) ? statusCaption : "not defined");
                            }));
                            cell.CloseComponent();
                        }));
                        columns.CloseComponent();

                        columns.OpenComponent<DxGridDataColumn>(94);
                        columns.AddAttribute(95, "Caption", (string)Localizer["CreatedBy"]);
                        columns.AddAttribute(96, "FieldName", "CreatedBy");
                        columns.AddAttribute(97, "Width", "10rem");
                        columns.CloseComponent();

                        columns.OpenComponent<DxGridDataColumn>(99);
                        columns.AddAttribute(100, "Caption", (string)Localizer["LastChanged"]);
                        columns.AddAttribute(101, "FieldName", "ChangedBy");
                        columns.AddAttribute(102, "Width", "20rem");
                        // Although the column is bound to ChangedBy, the cell shows the Changed
                        // date as dd.MM.yyyy and adds a user line only when ChangedBy is not null.
                        columns.AddAttribute(103, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                        {
                            var row = context.DataItem as Offer_Web;
                            cell.OpenElement(104, "div");
                            cell.AddAttribute(105, "class", "pdm-row");

                            cell.OpenElement(106, "div");
                            cell.AddAttribute(107, "class", "pdm-row");
                            cell.AddMarkupContent(108, "<i class=\"ph-thin ph-clock\"></i> ");
                            // A null Changed date makes AddContent render nothing, leaving only
                            // the clock icon.
                            cell.AddContent(109, row?.Changed?.ToString("dd.MM.yyyy"));
                            cell.CloseElement();

                            if (row?.ChangedBy != null)
                            {
                                cell.OpenElement(110, "div");
                                cell.AddAttribute(111, "class", "pdm-row");
                                cell.AddMarkupContent(112, "<i class=\"ph-thin ph-user\"></i> ");
                                cell.AddContent(113, row.ChangedBy);
                                cell.CloseElement();
                            }

                            cell.CloseElement();
                        }));
                        columns.CloseComponent();
                    }));
                    // Stores the rendered grid as PersonGrid so ApplyOptionFilter can set criteria
                    // on it after the first render.
                    panel.AddComponentReferenceCapture(114, grid => PersonGrid = (IGrid)grid);
                    panel.CloseComponent();
                }));
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
    }
}
#pragma warning restore 1591

/*
 * Renders a finance page that lists offers in a paged grid inside a shared view layout. The header
 * holds a search box, a funnel button that shows or hides a status filter, a create button and two
 * view-mode buttons. On initialization the component fills a status-code-to-label dictionary from
 * the localizer and prepares header, footer and body byte content. It then loads the offer list
 * from the "/finance/offers" endpoint while a loading panel covers the grid. The status filter's
 * bool properties edit the flag value _options, and each change runs ApplyOptionFilter, which
 * sends an IN criterion on the Status column to the captured grid. Clicking a row publishes a
 * FinanceTab built from that row's Id and Subject to the finance service's tab subject.
 */
#nullable enable

namespace DorlaBex.Pages.FinancePages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using DevExpress.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using pdmBusinessLogicWeb.Views.Finance;
    using DorlaBex.Shared.Enums;
    using DorlaBex.Shared.Interfaces;
    using DorlaBex.Shared.Models;
    using DorlaBex.Shared.Models.Tabs;
    using DorlaBex.Shared.Reactive;
    using DorlaBex.Shared.Services;
    using DorlaBex.Shared.Utils;
    using DorlaBex.Shared.Components.Filter;

    public class Offers : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The layout gets three inputs: the localized headline, the ViewActions fragment with the
        // header controls, and the ViewBody fragment with the loading panel and grid. The sequence
        // numbers passed to each builder call are fixed per call site, which lets the renderer
        // match frames between renders.
        __builder.OpenComponent<global::DorlaBex.Shared.Layouts.ViewLayout>(0);
        __builder.AddComponentParameter(1, "ViewHeadline", (string?)(Localizer["Offers"]));
        __builder.AddAttribute(2, "ViewActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenElement(3, "div");
            __builder2.AddAttribute(4, "class", "pdm-view-header-action-group");
            __builder2.OpenElement(5, "div");
            __builder2.AddAttribute(6, "class", "pdm-page-header-start");
            __builder2.OpenComponent<global::DevExpress.Blazor.DxTextBox>(7);
            __builder2.AddComponentParameter(8, "BindValueMode", global::DevExpress.Blazor.BindValueMode.OnInput);
            __builder2.AddComponentParameter(9, "CssClass", "pdm-search-field-dark");
            __builder2.AddComponentParameter(10, "NullText", "Durchsuchen...");
            __builder2.AddComponentParameter(11, "Text", (System.String?)(SearchStringText));
            // Two-way binding: TextChanged writes the typed text back into SearchStringText. With
            // BindValueMode.OnInput this happens on each keystroke, so the Enabled check on the
            // search button is re-evaluated while typing.
            __builder2.AddComponentParameter(12, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String?>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SearchStringText = __value, SearchStringText)));
            __builder2.AddComponentParameter(13, "TextExpression", (System.Linq.Expressions.Expression<System.Func<System.String?>>)(() => SearchStringText));
            __builder2.AddAttribute(14, "Buttons", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::DevExpress.Blazor.DxEditorButton>(15);
                __builder3.AddComponentParameter(16, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnSearchOfferClick));
                __builder3.AddComponentParameter(17, "CssClass", "pdm-search-btn");
                // The magnifier button is enabled only when the box holds text; for both null and
                // "" it stays disabled.
                __builder3.AddComponentParameter(18, "Enabled", !string.IsNullOrEmpty(SearchStringText));
                __builder3.AddComponentParameter(19, "IconCssClass", "ph-thin ph-magnifying-glass");
                __builder3.AddComponentParameter(20, "Tooltip", "Search Projects");
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "\r\n\r\n\t\t\t\t");
            __builder2.OpenComponent<global::DevExpress.Blazor.DxButton>(22);
            __builder2.AddComponentParameter(23, "CssClass", "pdm-filter-btn");
            __builder2.AddComponentParameter(24, "IconCssClass", "ph-thin ph-funnel pdm-filter-btn-icon");
            __builder2.AddComponentParameter(25, "RenderStyle", global::DevExpress.Blazor.ButtonRenderStyle.Secondary);
            // The click only flips _isStatusFilterVisible. The re-render that follows the event
            // calls RenderStatusFilter, which then emits or drops the filter.
            __builder2.AddComponentParameter(200, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => _isStatusFilterVisible = !_isStatusFilterVisible));
            __builder2.CloseComponent();
            // Called inside the same start group, right after the funnel button, so the filter's
            // frames are added to this div only while it is visible.
            RenderStatusFilter(__builder2);
            __builder2.CloseElement();
            __builder2.AddMarkupContent(26, "\r\n\r\n\t\t\t");
            __builder2.OpenElement(27, "div");
            __builder2.AddAttribute(28, "class", "pdm-view-actions");
            __builder2.OpenComponent<global::DevExpress.Blazor.DxButton>(29);
            // NewItemClick is wrapped as a Func<Task>, so the callback awaits it before the
            // component re-renders.
            __builder2.AddComponentParameter(30, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<System.Threading.Tasks.Task>(NewItemClick)));
            __builder2.AddComponentParameter(31, "IconPosition", global::DevExpress.Blazor.ButtonIconPosition.BeforeText);
            __builder2.AddComponentParameter(32, "RenderStyle", global::DevExpress.Blazor.ButtonRenderStyle.Primary);
            __builder2.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<RenderFragment>)((context) => (__builder3) => {
                __builder3.OpenElement(34, "div");
                __builder3.AddAttribute(35, "class", "pdm-btn-content");
                __builder3.AddMarkupContent(36, "<div class=\"pdm-btn-icon\"><i class=\"ph-thin ph-plus\"></i></div>\r\n\r\n\t\t\t\t\t\t\t");
                __builder3.OpenElement(37, "div");
                __builder3.AddAttribute(38, "class", "pdm-btn-text");
                __builder3.AddContent(39, Localizer["CreateFile"]);
                __builder3.CloseElement();
                __builder3.CloseElement();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(40, "\r\n\r\n\t\t\t\t");
            __builder2.OpenComponent<global::DevExpress.Blazor.DxButton>(41);
            // The two icon buttons share _isOffersDetailsView: this one sets it to true and the
            // next one to false. data-active gets the converted flag here and its negation on the
            // other button, so their markers always differ.
            __builder2.AddComponentParameter(42, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (ev) => ToggleOffersView(true)));
            __builder2.AddComponentParameter(43, "CssClass", "pdm-icon-only-btn");
            __builder2.AddComponentParameter(44, "data-active", DorlaBex.Shared.Extensions.BoolExtension.ConvertToCssString(_isOffersDetailsView));
            __builder2.AddComponentParameter(45, "IconCssClass", "ph-thin ph-list-dashes");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(46, "\r\n\r\n\t\t\t\t");
            __builder2.OpenComponent<global::DevExpress.Blazor.DxButton>(47);
            __builder2.AddComponentParameter(48, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (ev) => ToggleOffersView(false)));
            __builder2.AddComponentParameter(49, "CssClass", "pdm-icon-only-btn");
            __builder2.AddComponentParameter(50, "data-active", DorlaBex.Shared.Extensions.BoolExtension.ConvertToCssString(!_isOffersDetailsView));
            __builder2.AddComponentParameter(51, "IconCssClass", "ph-thin ph-dots-nine");
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.CloseElement();
        }
        ));
        __builder.AddAttribute(52, "ViewBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenElement(53, "div");
            __builder2.AddAttribute(54, "class", "pdm-scrollable");
            __builder2.AddAttribute(55, "style", "--offset-y: 11.25rem; --offset-sm-y: 10rem");
            __builder2.OpenComponent<global::DevExpress.Blazor.DxLoadingPanel>(56);
            __builder2.AddComponentParameter(57, "ApplyBackgroundShading", true);
            __builder2.AddComponentParameter(58, "IndicatorAreaVisible", false);
            __builder2.AddComponentParameter(59, "IsContentBlocked", true);
            __builder2.AddComponentParameter(60, "Text", (System.String?)(Localizer["Angebote werden geladen..."]));
            // Visible is bound to _isLoading. It starts true and OnInitializedAsync clears it
            // after the fetch, so the panel blocks the grid on the first renders. VisibleChanged
            // writes any change from the panel back to the field.
            __builder2.AddComponentParameter(61, "Visible", _isLoading);
            __builder2.AddComponentParameter(62, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _isLoading = __value, _isLoading)));
            __builder2.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::DevExpress.Blazor.DxGrid>(64);
                __builder3.AddComponentParameter(65, "CssClass", "pdm-grid");
                // OfferData can be null here when the data service returned null; the count check
                // below handles that case.
                __builder3.AddComponentParameter(66, "Data", OfferData);
                __builder3.AddComponentParameter(67, "PageSize", 10);
                __builder3.AddComponentParameter(68, "RowClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, OnFocusedRowChanged));
                __builder3.AddComponentParameter(69, "SkeletonRowsEnabled", (bool?)true);
                // Virtual scrolling turns on only above ten rows, and a null list counts as 0. For
                // example, 10 offers give false and fit one page of PageSize 10, while 11 offers
                // give true.
                __builder3.AddComponentParameter(70, "VirtualScrollingEnabled", (OfferData?.Count ?? 0) > 10);
                __builder3.AddAttribute(71, "EmptyDataAreaTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridEmptyDataAreaTemplateContext>)((context) => (__builder4) => {
                    __builder4.AddMarkupContent(72, "\r\n\r\n\t\t\t\t\t\tEs konnten keine Angebote gefunden werden.\r\n\r\n\t\t\t\t\t");
                }
                ));
                __builder3.AddAttribute(73, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(74);
                    __builder4.AddComponentParameter(75, "Caption", (System.String?)(Localizer["CustomerSubject"]));
                    __builder4.AddComponentParameter(76, "FieldName", "Subject");
                    __builder4.AddComponentParameter(77, "MinWidth", 240);
                    __builder4.AddComponentParameter(78, "Width", "100%");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(79, "\r\n\r\n\t\t\t\t\t\t");
                    __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(80);
                    __builder4.AddComponentParameter(81, "Caption", (System.String?)(Localizer["Id"]));
                    __builder4.AddComponentParameter(82, "FieldName", "Id");
                    __builder4.AddComponentParameter(83, "Width", "5rem");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(84, "\r\n\r\n\t\t\t\t\t\t");
                    __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(85);
                    __builder4.AddComponentParameter(86, "Caption", (System.String?)(Localizer["DateCreated"]));
                    __builder4.AddComponentParameter(87, "FieldName", "Created");
                    __builder4.AddComponentParameter(88, "Width", "10rem");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(89, "\r\n\r\n\t\t\t\t\t\t");
                    __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(90);
                    __builder4.AddComponentParameter(91, "Caption", (System.String?)(Localizer["State"]));
                    __builder4.AddComponentParameter(92, "FieldName", "Status");
                    __builder4.AddComponentParameter(93, "Width", "7.5rem");
                    __builder4.AddAttribute(94, "CellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder5) => {
                        // The as cast gives null when the row is not an Offer_Web. Then
                        // row?.Status is null, GetChipColor falls to its default color, and the
                        // label lookup below uses key 0.
                        var row = context.DataItem as pdmBusinessLogicWeb.Views.Finance.Offer_Web;
                        __builder5.OpenComponent<global::DorlaBex.Shared.Components.Chip>(95);
                        __builder5.AddComponentParameter(96, "Color", Offers.GetChipColor(row?.Status));
                        __builder5.AddAttribute(97, "ChipBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                            // Status codes are looked up in the dictionary filled in
                            // OnInitializedAsync. A null status uses key 0. A code with no entry,
                            // for example 3, shows "not defined" instead of throwing.
                            __builder6.AddContent(98, DOfferStateOptions.TryGetValue(row?.Status ?? 0, out var stateText) ? stateText : "not defined");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(99, "\r\n\r\n\t\t\t\t\t\t");
                    __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(100);
                    __builder4.AddComponentParameter(101, "Caption", (System.String?)(Localizer["CreatedBy"]));
                    __builder4.AddComponentParameter(102, "FieldName", "CreatedBy");
                    __builder4.AddComponentParameter(103, "Width", "10rem");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(104, "\r\n\r\n\t\t\t\t\t\t");
                    __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(105);
                    __builder4.AddComponentParameter(106, "Caption", (System.String?)(Localizer["LastChanged"]));
                    __builder4.AddComponentParameter(107, "FieldName", "ChangedBy");
                    __builder4.AddComponentParameter(108, "Width", "15rem");
                    __builder4.AddAttribute(109, "CellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder5) => {
                        var row = context.DataItem as pdmBusinessLogicWeb.Views.Finance.Offer_Web;
                        __builder5.OpenElement(110, "div");
                        __builder5.AddAttribute(111, "class", "pdm-row");
                        __builder5.OpenElement(112, "div");
                        __builder5.AddAttribute(113, "class", "pdm-row");
                        __builder5.AddMarkupContent(114, "<i class=\"ph-thin ph-clock\"></i>\r\n\t\t\t\t\t\t\t\t\t\t");
                        // Only the date part is shown, as day.month.year. A null Changed value
                        // yields null content, so the clock icon appears with no text.
                        __builder5.AddContent(115, row?.Changed?.ToString("dd.MM.yyyy"));
                        __builder5.CloseElement();
                        // The user line with its icon is emitted only when ChangedBy is set, so
                        // rows without a changer show just the date line.
                        if (row?.ChangedBy != null)
                        {
                            __builder5.OpenElement(116, "div");
                            __builder5.AddAttribute(117, "class", "pdm-row");
                            __builder5.AddMarkupContent(118, "<i class=\"ph-thin ph-user\"></i>\r\n\t\t\t\t\t\t\t\t\t\t\t");
                            __builder5.AddContent(119, row.ChangedBy);
                            __builder5.CloseElement();
                        }
                        __builder5.CloseElement();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                // Stores the grid instance in PersonGrid once it has rendered. Until then
                // PersonGrid is null and ApplyOptionFilter skips the call through ?.
                __builder3.AddComponentReferenceCapture(120, grid => PersonGrid = (IGrid)grid);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }
        ));
        __builder.CloseComponent();

    }

    [Parameter] public EventCallback<FinanceTab> OnTabChanged { get; set; }

    private void OnSearchOfferClick() { }

    private void ToggleOffersView(bool isDetailsView)
    {
        // Only the flag changes; the event's re-render moves the data-active marker between the
        // two view buttons.
        _isOffersDetailsView = isDetailsView;
    }

    private bool _windowVisibleHeader = false;
    private bool _windowVisibleFooter = false;

    private DevExpress.Blazor.RichEdit.Document? _documentApiHeader;
    private DevExpress.Blazor.RichEdit.Document? _documentApiFooter;
    private Snippet _selectedHeaderSnippet = new Snippet() { Id = 4, Text = "iniwert header" };
    private Snippet _selectedFooterSnippet = new Snippet() { Id = 4, Text = "iniwert footer" };
    private string GetButtonTextHeader()
    {
        return _windowVisibleHeader ? "Textbausteinfenster Kopftext schließen" : "Textbausteinfenster Kopftext öffnen";
    }
    private string GetButtonTextFooter()
    {
        return _windowVisibleFooter ? "Textbausteinfenster Fußtext schließen" : "Textbausteinfenster Fußtext öffnen";
    }
    private async Task TogglePopupVisibilityAsyncHeader()
    {
    }
    private async Task TogglePopupVisibilityAsyncFooter()
    {
    }
    private async Task SelectedHeaderSnippetUpdate(Snippet snippet) {
        _selectedHeaderSnippet = snippet;
        await Task.CompletedTask; 
    }
    private async Task SelectedFooterSnippetUpdate(Snippet snippet)
    {
        _selectedFooterSnippet = snippet;
        await Task.CompletedTask;
    }
    /// <summary>
    /// Encodes the selected header snippet's text as UTF-8 bytes into DocumentHeaderContent,
    /// replacing the previous content, and hides the header window.
    /// </summary>
    public void CloseCallbackHeader()
    {
        DocumentHeaderContent = System.Text.Encoding.UTF8.GetBytes(_selectedHeaderSnippet.Text);
        _windowVisibleHeader = false;
    }
    public void CancelCallbackHeader() { _windowVisibleHeader = false; }
    public void CloseCallbackFooter()
    {
        // Encodes the selected footer snippet's text as UTF-8 bytes into DocumentFooterContent,
        // replacing the previous content.
        DocumentFooterContent = System.Text.Encoding.UTF8.GetBytes(_selectedFooterSnippet.Text);
    }

    private DevExpress.Blazor.RichEdit.Selection? RichSelection { get; set; }
    private async Task OnSelectionChanged(DevExpress.Blazor.RichEdit.Selection newSelection)
    {
        try
        {
            RichSelection = newSelection;
        }
        catch (OperationCanceledException e)
        {
            Console.WriteLine("OperationCanceledException thrown with message: " + e.Message);
        }
    }
    public void CancelCallbackFooter() { _windowVisibleFooter = false; }

    [Parameter] public string? StateCssClass { get; set; }
    /// <summary>
    /// Starts true so the very first render, which happens before the awaited fetch finishes,
    /// already shows the loading panel.
    /// </summary>
    private bool _isLoading = true;
    /// <summary>
    /// Starts as an empty list so the grid has data before the fetch. OnInitializedAsync then
    /// replaces it with the service result, which may be null.
    /// </summary>
    private List<Offer_Web> OfferData { get; set; } = new List<Offer_Web>();
    /// <summary>
    /// Starts in the list view, so the first view button is marked active on the first render.
    /// </summary>
    private bool _isOffersDetailsView = true;
    public string SearchStringText = "";
    private int ActiveTabIndex { get; set; } = 1;
    private string TextValue { get; set; } = "";
    private string InitTextValue { get; set; } = "Dies ist ein Mustertext für das address Control ";

    // VARIABLEN für den Textbaustein
    private byte[] DocumentContent { get; set; }
    private byte[] DocumentHeaderContent { get; set; }
    private byte[] DocumentFooterContent { get; set; }
    private string _documentContentAsString = "";

    #region Components
    private IGrid PositionGridReference { get; set; } = null!;
    private List<OfferItem_Web> OfferItems { get; set; } = new List<OfferItem_Web>();


    private int FocusedRowVisibleIndex { get; set; }
    #endregion
    #region Dropdown - Auswahl von Angeboten
    /// <summary>
    /// False by default, so the status filter is absent until the funnel button is clicked.
    /// </summary>
    private bool _isStatusFilterVisible;

    /// <summary>
    /// The status filter the funnel button opens, set through SelectAllState and SetOption below.
    /// </summary>
    private void RenderStatusFilter(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        // The early return keeps the filter out of the render tree entirely while hidden, rather
        // than just hiding it.
        if (!_isStatusFilterVisible) return;
        // The filter receives the current tri-state, a setter for it, the current flags and
        // SetOption. Its changes therefore flow back through this component's properties and reach
        // ApplyOptionFilter.
        OfferStatusFilter.Render(builder, this, Localizer, SelectAllState, value => SelectAllState = value, _options, SetOption);
    }

    /// <summary>
    /// Starts at All. ApplyOptionFilter maps All to no criterion, so the grid is unfiltered until
    /// the user changes a status.
    /// </summary>
    private EOfferStateOptions _options = EOfferStateOptions.All;

    /// <summary>
    /// Tri-state view of _options for a select-all control: None reads false, All reads true, and
    /// any other mix reads null. For example, Draft with Rejected reads null.
    /// </summary>
    private bool? SelectAllState
    {
        get
        {
            return _options switch
            {
                EOfferStateOptions.None => false,
                EOfferStateOptions.All => true,
                _ => null
            };
        }
        set
        {
            // A null value leaves _options unchanged. The filter is applied again either way.
            if (value.HasValue)
                _options = value.Value ? EOfferStateOptions.All : EOfferStateOptions.None;

            ApplyOptionFilter("Status", _options);
        }
    }
    /// <summary>
    /// Each of these bool properties maps to one flag: the getter tests it with HasFlag, and the
    /// setter routes through SetOption, so the grid filter follows each toggle.
    /// </summary>
    private bool Draft
    {
        get => _options.HasFlag(EOfferStateOptions.Draft);
        set => SetOption(value, EOfferStateOptions.Draft);
    }

    private bool InProgress
    {
        get => _options.HasFlag(EOfferStateOptions.InProgress);
        set => SetOption(value, EOfferStateOptions.InProgress);
    }
    private bool Received
    {
        get => _options.HasFlag(EOfferStateOptions.Received);
        set => SetOption(value, EOfferStateOptions.Received);
    }
    private bool Charged
    {
        get => _options.HasFlag(EOfferStateOptions.Charged);
        set => SetOption(value, EOfferStateOptions.Charged);
    }
    private bool PartlyCharged
    {
        get => _options.HasFlag(EOfferStateOptions.PartlyCharged);
        set => SetOption(value, EOfferStateOptions.PartlyCharged);
    }
    private bool Rejected
    {
        get => _options.HasFlag(EOfferStateOptions.Rejected);
        set => SetOption(value, EOfferStateOptions.Rejected);
    }

    /// <summary>
    /// Sets the flag with |= or clears it with &amp;= ~. When All includes Draft, starting from All
    /// and clearing Draft gives a value that no longer equals All. SelectAllState then reads null,
    /// and ApplyOptionFilter installs an IN filter instead of clearing it.
    /// </summary>
    private void SetOption(bool value, EOfferStateOptions enumValue)
    {
        if(value)
            _options |= enumValue;
        else
            _options &= ~enumValue;

        ApplyOptionFilter("Status", _options);
    }

    // UI CONTROLS
    private void ToggleIsOpen(string openToggleKey)  // Favorites, AllFolders
    {
        foreach (var key in _dIsToggleOpen.Keys)
        {
            if (key == openToggleKey)
                _dIsToggleOpen[openToggleKey] = true;
            else
                _dIsToggleOpen[key] = false;
        }
    }
    #endregion
    #region Data
    // gesamtes Grid
    private object? Data { get; set; }
    private string? SearchText { get; set; }
    private string? GridSearchText { get; set; }
    /// <summary>
    /// Filled by the component reference capture in the grid markup; null before the grid's first
    /// render.
    /// </summary>
    private IGrid? PersonGrid { get; set; } = null;
    #endregion
    #region Authentication
    public bool LoggedIn
    {
        // True exactly when the account service holds a non-null User.
        get { return AccountService.User != null; }
    }

    [Inject] public IAccountService AccountService { get; set; } = null!;
    #endregion
    #region Filter
    // Calls from Dropdownlist to filter _options using categories
    private void ApplyOptionFilter(string columnName, EOfferStateOptions options)
    {
        // EnumUtils builds the list of values for the IN operator from the flags that are set in
        // options.
        var strings = DorlaBex.Shared.Utils.EnumUtils.GetFilterCriteriaFromEnum<EOfferStateOptions>(options);

        // With All the grid gets no filter: the IN values would leave out Pending (0) and mixed states.
        var filterCriteria = options == EOfferStateOptions.All ? null : new DevExpress.Data.Filtering.InOperator(columnName, strings);
        // A null criterion removes any existing grid filter. The ?. skips the call while the grid
        // has not been captured yet.
        PersonGrid?.SetFilterCriteria(filterCriteria);
    }
    #endregion

    [Inject] public HttpClient Http { get; set; } = null!;

    private IGlobalService _gs = new GlobalService();

    [Inject] public IGlobalService? GlobalService { get; set; } = null!;

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private FinanceService FinanceService { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        _isLoading = true;
        // The keys are the status codes that the grid's Status column holds. Add throws on a
        // duplicate key, but OnInitializedAsync runs once per component instance, so each key is
        // added once.
        DOfferStateOptions.Add(0, Localizer["Pending"]);
        DOfferStateOptions.Add(1, Localizer["Draft"]);
        DOfferStateOptions.Add(2, Localizer["InProgress"]);
        DOfferStateOptions.Add(4, Localizer["Received"]);
        DOfferStateOptions.Add(8, Localizer["Charged"]);
        DOfferStateOptions.Add(16, Localizer["PartlyCharged"]);
        DOfferStateOptions.Add(32, Localizer["Rejected"]);
        bool validonly = true;
        string constantString = "This is demo Addresstext for an offer -- This is demo Addresstext for an offer -- This is demo Addresstext for an offer -- ";
        // The body content is built from a fixed demo string, then converted back to a string and
        // logged.
        DocumentContent = ByteArrayUtils.FillByteArrayWithConstantString(constantString);

        _documentContentAsString = ByteArrayUtils.ConvertByteArrayToString(DocumentContent);
        Logger.Info($"DocumentContent: {_documentContentAsString}");

        // The header and footer buffers get their own fixed placeholder content.
        // CloseCallbackHeader and CloseCallbackFooter later replace it.
        DocumentHeaderContent = ByteArrayUtils.FillByteArrayWithConstantString("Header");
        DocumentFooterContent = ByteArrayUtils.FillByteArrayWithConstantString("Footer");

        // An empty parameter array, so the offer request carries no extra parameters.
        DataService.DataServiceParameter[] param = Array.Empty<DataService.DataServiceParameter>();
        // While this await is pending, renders show the loading panel over the initial empty list;
        // the result then replaces OfferData.
        OfferData = await DataService.GetDataFromWebApiWithParams<List<Offer_Web>>("/finance/offers", param);
        // When the service returns null, OfferData is null for the render.
        if (OfferData == null)
            Logger.Info("noch null");
        else
        {
            // An empty list shows the empty-data template.
            Logger.Info("OnParametersSetAsync OfferData.Count: " + OfferData.Count);
        }
        // Cleared after the fetch whether the result is null or a list. If the fetch throws, this
        // line is not reached and _isLoading stays true.
        _isLoading = false;

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Maps numeric status codes to localized labels. The status cell template and
    /// OfferDataUnboundColumnData read it, and both treat a missing key as "not defined".
    /// </summary>
    public Dictionary<int, string> DOfferStateOptions = new Dictionary<int, string>(); // ref: EOfferStateOptions
    private string _offerBodyCaption = "-- Angebot --";

    /// <summary>
    /// Appends four fixed lines to the header document, then four to the footer document. Each
    /// group sits between BeginUpdate and EndUpdate so the editor takes it as one batch. Both
    /// document fields must be assigned before this runs, since they are dereferenced directly.
    /// </summary>
    private async Task InitializeDocument()
    {
        _documentApiHeader.BeginUpdate(true);

        await _documentApiHeader.AddTextAsync("Dies ist ein im Header addierter Text 1 von Alex!");
        await _documentApiHeader.AddTextAsync("Dies ist ein im Header addierter Text 2 von Alex!");
        await _documentApiHeader.AddTextAsync("Dies ist ein im Header addierter Text 3 von Alex!");
        await _documentApiHeader.AddTextAsync("Dies ist ein im Header addierter Text 4 von Alex!");
        _documentApiHeader.EndUpdate();

        _documentApiFooter.BeginUpdate(true);

        await _documentApiFooter.AddTextAsync("Dies ist ein im Footer addierter Text 1 von Alex!");
        await _documentApiFooter.AddTextAsync("Dies ist ein im Footer addierter Text 2 von Alex!");
        await _documentApiFooter.AddTextAsync("Dies ist ein im Footer addierter Text 3 von Alex!");
        await _documentApiFooter.AddTextAsync("Dies ist ein im Footer addierter Text 4 von Alex!");
        _documentApiFooter.EndUpdate();
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }

    private async void InitializeDocumentOld()
    {
        try
        {
        }
        catch (OperationCanceledException e)
        {
            Console.WriteLine("OperationCanceledException thrown with message: " + e.Message);
        }
    }

    private readonly Dictionary<string, bool> _dIsToggleOpen = new()
    {
        {"Favorites", false},
        {"AllFolders", false},
    };
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;
    private Offer_Web _singelOfferReference = new();

    private void OnYesClick()
    {
        Logger.Info($"OnYesClick before cancellation");
        // Signals cancellation on the shared token source first, then navigates to the finance
        // overview.
        _cancellationTokenSource.Cancel();
        Logger.Info($"OnYesClick before cancellation");
        NavigationManager.NavigateTo("/finance");
    }
    private void OnNoClick()
    {
    }

    private readonly Subject<IFinanceTab> _subject = new();

    private void OnToggleClick()
    {
        // Logs what ShouldRender currently returns, then queues StateHasChanged through
        // InvokeAsync so the re-render runs on the renderer's synchronization context.
        Logger.Info($"render {ShouldRender()}");
        InvokeAsync(StateHasChanged);
    }
    private async Task OnFocusedPositionRowChanged(GridFocusedRowChangedEventArgs e)
    {
        await Task.CompletedTask;
    }

    #region Grid Column - additional Caluclated Columns
    /// <summary>
    /// Supplies values for the unbound column "StatusUnbound" and ignores every other field. The
    /// row's Status is converted to int and looked up in DOfferStateOptions. A code with no entry,
    /// such as 3, throws KeyNotFoundException, which the catch turns into "not defined".
    /// </summary>
    void OfferDataUnboundColumnData(GridUnboundColumnDataEventArgs e)
    {
        if (e.FieldName == "StatusUnbound")
        {
            int intValueStatus = Convert.ToInt32(e.GetRowValue("Status"));
            string stringValue = "not defined";
            try // maybe Status is different from 0, 1, 2 ..
            {
                stringValue = DOfferStateOptions[intValueStatus];
            }
            catch { stringValue = "not defined"; }
            e.Value = stringValue;
        }
    }

    /// <summary>
    /// Casts the code to a nullable enum and picks a chip color. Null matches no member pattern and
    /// falls to the default Secondary, like any code that no listed member matches. None and
    /// Rejected share Danger, and Received and PartlyCharged share Info.
    /// </summary>
    private static EColor GetChipColor(int? statusCode) => (EOfferStateOptions?)statusCode switch
    {
        EOfferStateOptions.None => EColor.Danger,
        EOfferStateOptions.Draft => EColor.Secondary,
        EOfferStateOptions.InProgress => EColor.Warn,
        EOfferStateOptions.Received => EColor.Info,
        EOfferStateOptions.Charged => EColor.Success,
        EOfferStateOptions.PartlyCharged => EColor.Info,
        EOfferStateOptions.Rejected => EColor.Danger,
        _ => EColor.Secondary,
    };
    #endregion

    #region Grid data selection and binding

    private async Task OnFocusedRowChanged(GridRowClickEventArgs args)
    {
        // Reads Id and Subject from the clicked row by its visible index and publishes a new offer
        // tab. The name joins the localized "Offer" label and the subject, so a subject "Roof"
        // gives "<label>: Roof".
        FinanceService.FinanceTabSubject.Next(new FinanceTab() {
            Id = $"{args.Grid.GetRowValue(args.VisibleIndex, "Id")}",
            Name = $"{Localizer["Offer"]}: {args.Grid.GetRowValue(args.VisibleIndex, "Subject")}",
            Type = EFinanceTabType.Offer
        });
    }

    #endregion

    #region on New File, Edit File, Delete File
    private async Task NewItemClick()
    {
    }

    private async Task EditItem_Click()
    {
    }

    private void DeleteItem_Click()
    {
    }

    #endregion

    #region define Icon PNG

    /// <summary>
    /// Returns a span element for male and female and plain text for any other value. MarkupString
    /// makes Blazor insert the string as raw HTML without encoding it.
    /// </summary>
    public MarkupString GetIdentityTypeIconHtml(EIdentityType identitytype)
    {
        string sHtml = "";
        switch (identitytype)
        {
            case EIdentityType.male:
                sHtml = @"<span class='oi oi-person text-primary py-1 px-2' title='Herr'></span>";
                break;
            case EIdentityType.female:
                sHtml = @"<span class='oi oi-person text-danger py-1 px-2' title='Frau'></span>";
                break;
            default:
                sHtml = "Unkown IdentityType";
                break;
        }
        return new MarkupString(sHtml);

    }
    #endregion

    #region OnCustomizeToolbar Options 

    private void OnCustomizeToolbar(DevExpress.Blazor.Office.IToolbar model)
    {
        // Delegates all toolbar changes to the shared RichEdit helper and passes the localizer so
        // its items use localized texts.
        DevExpressHelper.RichEditHelper.CustomizeToolbar(model, Localizer);
    }
    #endregion Options Toolbar

    }
}

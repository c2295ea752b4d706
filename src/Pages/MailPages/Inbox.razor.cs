/*
 * Renders the authorized mail inbox page at /mail/inbox, building its whole markup in code: an
 * inline style block, a mail login popup, a diagnostic line, and a DevExpress grid layout with a
 * toolbar, folder navigation and a mail grid. Whether the login popup shows depends on
 * ToModalRender. OnInitializedAsync sets it from a static init counter and a static login flag.
 * MailAccountLoggedIn clears it when the popup reports a result, and also stores the received mail
 * list that the grid displays. Toggling the sub navbar goes through IsSubNavBarExpanded, whose
 * setter recomputes the column values BuildPageItems reads on the next render. Static fields are
 * shared by every instance of this page in the process.
 */
using Microsoft.AspNetCore.Components;
using DorlaBex.Shared.Interfaces;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Models.MailService;
using Microsoft.AspNetCore.Authorization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Services;
using Microsoft.Extensions.Configuration;
using WASMLocalLogger;
using Microsoft.Extensions.Logging;
using DevExpress.Blazor;
using PDMExplorer.OutlookClasses;
using DorlaBex.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DorlaBex.Shared.Components.Mail;
using DorlaBex.Shared.Components.HR;
using DorlaBex.Shared.Components.Flyouts;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorlaBex.Pages.MailPages
{
    [Authorize]
    [Route("/mail/inbox")]
    public class Inbox : ComponentBase
    {
        /// <summary>
        /// Static counter that is only read here, to be shown in the diagnostic div built in
        /// BuildRenderTree.
        /// </summary>
        static int MailDialog_counter = 0;
        /// <summary>
        /// Static, so once any instance has received a mail login result, later initializations of
        /// the page see true and may hide the popup.
        /// </summary>
        static Boolean MailLoggedIn = false;
        ElementReference REFMailLoginPopup;
        [Inject]
        public IAccountService AccountService { get; set; } = null;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null;

        [Inject]
        private IConfiguration Configuration { get; set; } = null;

        [Inject]
        private InMemoryLog mem { get; set; } = null;

        [Inject]
        private ILogger<Inbox> logger { get; set; } = null;

        [Inject]
        private IGlobalService GlobalService { get; set; } = null;

        [Inject]
        private HttpClient Http { get; set; } = null;
        /// <summary>
        /// All layout sizes below are read from this locally created instance, not from the
        /// injected GlobalService property.
        /// </summary>
        IGlobalService gs = new GlobalService();
        bool MailLoginVisible = true;
        /// <summary>
        /// Static guard so mem.OnChange gets StateHasChanged added only once per process; the
        /// delegate is bound to whichever instance initialized first, so later instances are not
        /// subscribed.
        /// </summary>
        static Boolean onChangeRegistered = false;

        /// <summary>
        /// Incremented by OnInitializedAsync, reset by OnParametersSetAsync once above 1, and
        /// printed in the diagnostic div; being static, it counts initializations across all
        /// instances.
        /// </summary>
        static int OnInitializedAsync_counterIB = 0;
        static int OnParametersSetAsync_counterIB = 0;
        static int OnAfterRenderAsync_counterIB = 0;
        private List<MailDataForView> MailData
        {
            get; set;
        }

        /// <summary>
        /// These pass-throughs feed both PageStyleSheet and the grid column widths, so gs must
        /// return valid CSS lengths.
        /// </summary>
        private string FlyoutNavBarWidth { get { return gs.FlyoutNavBarWidth; } }
        private string FlyoutNavBarButtonWidth { get { return gs.FlyoutNavBarButtonWidth; } }
        private string ContentListHeight { get { return gs.ContentListHeight; } }
        /// <summary>
        /// Collapsing sets the second layout column to zero width; expanded, it takes
        /// gs.SubNavBarWidth.
        /// </summary>
        private string SubNavBarWidth { get { return (IsSubNavBarExpanded ? gs.SubNavBarWidth : "0px"); } }

        /// <summary>
        /// When true, the three layout items get Bootstrap background colours so their bounds are
        /// visible; when false they get PDM-Empty-Class, which PageStyleSheet defines as an empty
        /// rule.
        /// </summary>
        Boolean localCssDebugFlag = false;
        private string LocalCssDebugStyle_01 { get { return localCssDebugFlag ? "bg-danger" : "PDM-Empty-Class"; } }
        private string LocalCssDebugStyle_02 { get { return localCssDebugFlag ? "bg-info" : "PDM-Empty-Class"; } }
        private string LocalCssDebugStyle_03 { get { return localCssDebugFlag ? "bg-warning" : "PDM-Empty-Class"; } }

        /// <summary>
        /// The new class names only appear after the next render, because the LocalCssDebugStyle
        /// getters are read inside the render builders.
        /// </summary>
        private void ToggleDebugFlag()
        {
            localCssDebugFlag = !localCssDebugFlag;
        }

        /// <summary>
        /// One open flag per folder. The keys must match the folderKey strings passed to
        /// BuildNavButton and BuildFolderFlyout, since BuildFolderFlyout indexes this dictionary
        /// directly and a missing key throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, Boolean> d_isToggleOpen = new()
            {
                {"Inbox", false},
                {"Outbox", false},
                {"SentElements", false},
                {"Drafts", false},
                {"DeletedElements", false},
            };

        /// <summary>
        /// Leaves exactly one entry open: ToggleIsOpen("Drafts") sets Drafts true and the other
        /// four false. Clicking the same button again keeps it open, and an unknown key closes
        /// every entry without adding one.
        /// </summary>
        private void ToggleIsOpen(string openToggleKey)
        {
            foreach (KeyValuePair<string, Boolean> item in d_isToggleOpen)
            {
                if (item.Key == openToggleKey)
                {
                    d_isToggleOpen[openToggleKey] = true;
                }
                else
                {
                    d_isToggleOpen[item.Key] = false;
                }
            }
        }

        object Data


        {
            get; set;


        }
        string SearchText


        {
            get; set;
        }
        /// <summary>
        /// Passed to the mail grid as its search text; nothing in this class assigns it, so it
        /// starts as null.
        /// </summary>
        string GridSearchText


        {
            get; set;
        }


        /// <summary>
        /// Set by the reference capture in BuildMailGrid, so it stays null until the mail grid has
        /// rendered once.
        /// </summary>
        IGrid PersonGrid { get; set; }

        /// <summary>
        /// Kept in step with the grid's selected row through SelectedDataItemChanged; null while no
        /// row is selected.
        /// </summary>
        object SelectedContactItem { get; set; }

        [Parameter]
        public string StateCssClass { get; set; }

        /// <summary>
        /// Set to "expand" or "collapse" by the IsSubNavBarExpanded setter, and only when the value
        /// really changes.
        /// </summary>
        string SubNavBarStateCssClass { get; set; }

        /// <summary>
        /// Both initial instances are replaced by the reference captures during the first render;
        /// the ones created here are never rendered.
        /// </summary>
        DxGridLayoutItem navbarRef = new DxGridLayoutItem();
        DxGridLayout GridLayoutRef = new DxGridLayout();

        /// <summary>
        /// Column indices are 0-based over the four layout columns: 0 is the nav bar, 1 the sub
        /// navbar, 2 and 3 the content. The defaults match the expanded state.
        /// </summary>
        int startColumnContent = 2;
        int spanColumnContent = 2;

        int startColumnSubNavBar = 1;
        int spanColumnSubNavBar = 1;

        bool _isSubNavBarExpanded = true;
        /// <summary>
        /// Passed to the login popup as MailLoginVisible on every render; starting true makes the
        /// popup appear on first render.
        /// </summary>
        bool ToModalRender = true;


        /// <summary>
        /// The setter recomputes the placement on every assignment, even when the value is
        /// unchanged. Collapsed: content starts at column 1 and spans 3, and the sub navbar spans
        /// 0. Expanded: content starts at 2 and spans 2, and the sub navbar sits at 1 and spans 1.
        /// </summary>
        private bool IsSubNavBarExpanded
        {
            get { return _isSubNavBarExpanded; }
            set
            {
                if (_isSubNavBarExpanded != value)
                {
                    SubNavBarStateCssClass = value ? "expand" : "collapse";

                    //Hierdurch wird für die Column und die Span attribute ein neuer Wert eingetragen
                    _isSubNavBarExpanded = value;
                }

                if (_isSubNavBarExpanded)
                {
                    startColumnContent = 2;
                    spanColumnContent = 2;

                    startColumnSubNavBar = 1;
                    spanColumnSubNavBar = 1;
                }
                else
                {
                    startColumnContent = 1;
                    spanColumnContent = 3;

                    startColumnSubNavBar = 1;
                    spanColumnSubNavBar = 0;
                }
            }
        }


        /// <summary>
        /// Called by FlyoutNavBarToggleButton. Flipping the property updates the column fields
        /// first; the queued re-render then lets BuildPageRows, BuildPageColumns and BuildNavButton
        /// pick up the new state. ShouldRender is called here only to log its result.
        /// </summary>
        private void OnToggleClick()
        {
            IsSubNavBarExpanded = !IsSubNavBarExpanded;

            Logger.Info("render " + ShouldRender().ToString());

            InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// True when the account service holds a user; rendering in this class does not consult it.
        /// </summary>
        public Boolean LoggedIn { get { return AccountService.User != null; } }

        /// <summary>
        /// These three accordion handlers only write a log line.
        /// </summary>
        void OnHrItemClick(AccordionItemClickEventArgs args)
        {
            Logger.Info("OnHrItemClick");
        }
        void OnHrItemCollapsed(AccordionItemClickEventArgs args)
        {
            Logger.Info("OnHrItemCollapsed");
        }
        void OnHrItemExpanded()
        {
            Logger.Info("OnHrItemExpanded");
        }

        /// <summary>
        /// Reached through the EventCallback created in BuildRenderTree, whose receiver is this
        /// component, so Blazor re-renders the page afterwards. The popup then gets
        /// MailLoginVisible false, and the grid gets the new list as Data. Setting the static flag
        /// lets later initializations hide the popup.
        /// </summary>
        public void MailAccountLoggedIn(MailResultObject mailResultObject)
        {
            MailData = mailResultObject.mailDataForView;
            MailLoggedIn = true;


            ToModalRender = false;
        }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null;

        protected override async Task OnInitializedAsync()
        {
            OnInitializedAsync_counterIB += 1;

            if (onChangeRegistered == false)
            {
                mem.OnChange += StateHasChanged;
                onChangeRegistered = true;
            }

            // Until a mail login has happened the popup is always shown. After that, together with
            // OnParametersSetAsync this alternates the popup: the first init gives
            // counter 1 and shows it, the next gives 2 and hides it, then the counter is reset to
            // 0, so the third init is 1 again and shows it.
            if (OnInitializedAsync_counterIB == 1 || !MailLoggedIn)
            {
                ToModalRender = true;
            }
            else
            {
                ToModalRender = false;
            }

            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Leaves the page for /finance without forcing a full reload and without replacing the
        /// history entry.
        /// </summary>
        private void OnLoginCancelClick(MouseEventArgs args)
        {

            Logger.Info("OnLoginClick before cancellation");

            NavigationManager.NavigateTo("/finance", false, false);

        }

        private async Task OnLoginClick(DxPopup REFmail)
        {
            Logger.Info("OnLoginClick before cancellation");

            Boolean loggedIn = false;

            if (loggedIn)
            {
                REFmail.CloseAsync();
            }
            else
            {
                REFmail.CloseAsync();
            }


        }

        /// <summary>
        /// Runs after OnInitializedAsync has already chosen ToModalRender, so on the second
        /// initialization the diagnostic div shows counter 0, not 2. Parameter updates with the
        /// counter at 1 leave it unchanged.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (OnInitializedAsync_counterIB > 1)
            {
                OnInitializedAsync_counterIB = 0;
            }
        }

        /// <summary>
        /// Male and female get an icon span whose title carries the salutation; any other value
        /// returns plain text, not markup. MarkupString is rendered unescaped.
        /// </summary>
        public MarkupString GetIdentityTypeIconHtml(EIdentityType identitytype)
        {
            String Temp = "";
            switch (identitytype)
            {
                case EIdentityType.male:
                    Temp = "<span class='oi oi-person text-primary py-1 px-2' title='Herr'></span>";
                    break;

                case EIdentityType.female:
                    Temp = "<span class='oi oi-person text-danger py-1 px-2' title='Frau'></span>";
                    break;

                default:
                    Temp = "Unkown IdentityType";
                    break;
            }

            return new MarkupString(Temp);
        }

        /// <summary>
        /// The string is inserted as raw markup without escaping, so any HTML it holds is rendered
        /// as-is.
        /// </summary>
        private RenderFragment StringToHtml(string htmlString) => builder => builder.AddMarkupContent(0, htmlString);

        /// <summary>
        /// A verbatim interpolated string, so doubled braces become literal CSS braces. The width
        /// placeholders are filled from gs each time the property is read, which is every render.
        /// With a button width of 40px, the gray div would be calc(40px + 20px) wide. The button's
        /// left margin, navbar width minus button width, pushes it to the right edge.
        /// </summary>
        private string PageStyleSheet => $@"


    .rounded-gray-div {{
        background-color: #f2f2f2; /* Leicht grauer Hintergrund */
        border-radius: 10px; /* Abgerundete Ecken */
        width: calc({FlyoutNavBarButtonWidth} + 20px);
        padding: 2px; /* Innenabstand */
        margin-top: 15px; /* Außenabstand */
        margin-left: 0px;
        margin-bottom: 20px;
        min-height: 80vh;
        text-align: center; /* Zentrierter Text */
    }}

    .PDM-FlyoutNavBar-Button {{
        width: {FlyoutNavBarButtonWidth}; /* Set the desired height */
        /* Additional custom styles */
        padding-top: 10px;
        padding-bottom: 10px;
        align-content: center;
        margin-bottom: 10px;
        margin-left: calc({FlyoutNavBarWidth} - {FlyoutNavBarButtonWidth});
        right: 0;
        color: var(--dxbl-tabs-color);
        background-color: var(--dxbl-tabs-bg);
        border-color: var(--dxbl-tabs-tab-border-color);
    }}

        .PDM-FlyoutNavBar-Button:hover {{
            color: var(--dxbl-tabs-tab-selected-color) !important;
            background-color: var(--dxbl-tabs-tab-selected-bg) !important;
            border-color: var(--dxbl-tabs-tab-border-color);
        }}


        .PDM-FlyoutNavBar-Button:focus {{
            color: var(--dxbl-tabs-tab-selected-color) !important;
            background-color: var(--dxbl-tabs-tab-hover-bg);
            border-color: var(--dxbl-tabs-tab-selected-color) !important;
        }}

    .PDM-Empty-Class {{
    }}


    .ch-480 {{
        height: 480px;
    }}
";

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match the same elements across
        /// renders; they must stay constant and keep their order in each builder method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "style");
            builder.AddMarkupContent(1, PageStyleSheet);
            builder.CloseElement();

            builder.OpenComponent<MailLoginPopup>(2);
            builder.AddComponentParameter(3, "CssClassParam", "PDM-MailLoginPopup");
            // Popup texts come from the resource localizer; IStringLocalizer returns the key
            // itself when no entry is found.
            builder.AddComponentParameter(4, "Headertext", Localizer["MailLoginHeader"].Value);
            builder.AddComponentParameter(5, "MailAccountLoggedIn", EventCallback.Factory.Create<MailResultObject>(this, MailAccountLoggedIn));
            builder.AddComponentParameter(6, "MailLoginPopupWidth", "600px");
            builder.AddComponentParameter(7, "MailLoginVisible", ToModalRender);
            builder.AddComponentParameter(8, "Message", Localizer["MailLoginMessage"].Value);
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            // Diagnostic line above the layout showing the static counters and the current popup
            // flag.
            builder.AddContent(10, $"MailDialog_counter: {MailDialog_counter} OnInitializedAsync_counterIB: {OnInitializedAsync_counterIB} ToModalRender: {ToModalRender}");
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.OpenComponent<DxGridLayout>(12);
            builder.AddComponentParameter(13, "CssClass", "page-layout");
            builder.AddAttribute(14, "Rows", new RenderFragment(BuildPageRows));
            builder.AddAttribute(15, "Columns", new RenderFragment(BuildPageColumns));
            builder.AddAttribute(16, "Items", new RenderFragment(BuildPageItems));
            builder.AddComponentReferenceCapture(17, value => GridLayoutRef = (DxGridLayout)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The header row spans all four columns. In the main row, the navbar area is replaced by
        /// card when the sub navbar is collapsed, so the content takes its place.
        /// </summary>
        private void BuildPageRows(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridLayoutRow>(0);
            builder.AddComponentParameter(1, "Areas", "header header header header");
            builder.AddComponentParameter(2, "Height", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutRow>(3);
            builder.AddComponentParameter(4, "Areas", IsSubNavBarExpanded ? "toggler navbar card card" : "toggler card card card");
            builder.CloseComponent();
        }

        /// <summary>
        /// Four columns: the nav bar width, the sub navbar width (0px when collapsed), and two
        /// content columns with no width set.
        /// </summary>
        private void BuildPageColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridLayoutColumn>(0);
            builder.AddComponentParameter(1, "Width", FlyoutNavBarWidth);
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutColumn>(2);
            builder.AddComponentParameter(3, "Width", SubNavBarWidth);
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutColumn>(4);
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutColumn>(5);
            builder.CloseComponent();
        }

        /// <summary>
        /// Four items: the header toolbar across all columns in row 0, then in row 1 the
        /// navigation, the sub navbar and the content. The sub navbar item has no template, so it
        /// only occupies space; its span drops to 0 when collapsed.
        /// </summary>
        private void BuildPageItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridLayoutItem>(0);
            builder.AddComponentParameter(1, "Column", 0);
            builder.AddComponentParameter(2, "ColumnSpan", 4);
            builder.AddComponentParameter(3, "CssClass", "layout-item");
            builder.AddComponentParameter(4, "Row", 0);
            builder.AddAttribute(5, "Template", new RenderFragment(toolbar =>
            {
                toolbar.OpenComponent<HRMainToolBar>(0);
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutItem>(6);
            builder.AddComponentParameter(7, "Column", 0);
            builder.AddComponentParameter(8, "ColumnSpan", 1);
            builder.AddComponentParameter(9, "CssClass", LocalCssDebugStyle_02);
            builder.AddComponentParameter(10, "Row", 1);
            builder.AddAttribute(11, "Template", new RenderFragment(BuildNavigationTemplate));
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutItem>(12);
            builder.AddComponentParameter(13, "Column", startColumnSubNavBar);
            builder.AddComponentParameter(14, "ColumnSpan", spanColumnSubNavBar);
            builder.AddComponentParameter(15, "CssClass", LocalCssDebugStyle_03);
            builder.AddComponentParameter(16, "Row", 1);
            builder.AddComponentReferenceCapture(17, value => navbarRef = (DxGridLayoutItem)value);
            builder.CloseComponent();

            builder.OpenComponent<DxGridLayoutItem>(18);
            builder.AddComponentParameter(19, "Column", startColumnContent);
            builder.AddComponentParameter(20, "ColumnSpan", spanColumnContent);
            builder.AddComponentParameter(21, "Row", 1);
            builder.AddAttribute(22, "Template", new RenderFragment(BuildContentTemplate));
            builder.CloseComponent();
        }

        /// <summary>
        /// The toggle button and five folder buttons sit in one div, and the five flyouts follow
        /// outside it. Each flyout anchors to the button whose id is navbtn plus its key, so both
        /// call lists must use the same keys. Inbox, SentElements and DeletedElements use
        /// FlyoutAllFolders; Outbox and Drafts use FlyoutFavorites.
        /// </summary>
        private void BuildNavigationTemplate(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenComponent<FlyoutNavBarToggleButton>(1);
            builder.AddComponentParameter(2, "CssClassParam", "PDM-FlyoutNavBar-Button");
            builder.AddComponentParameter(3, "FlyoutNavBarWidth", FlyoutNavBarWidth);
            builder.AddComponentParameter(4, "IsSubNavBarExpanded", IsSubNavBarExpanded);
            builder.AddComponentParameter(5, "OnToggleClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnToggleClick));
            builder.AddComponentParameter(6, "RenderStyleModeParam", ButtonRenderStyleMode.Contained);
            builder.AddComponentParameter(7, "RenderStyleParam", ButtonRenderStyle.Secondary);
            builder.CloseComponent();

            BuildNavButton(builder, 8, "Inbox");
            BuildNavButton(builder, 9, "Outbox");
            BuildNavButton(builder, 10, "SentElements");
            BuildNavButton(builder, 11, "Drafts");
            BuildNavButton(builder, 12, "DeletedElements");

            builder.CloseElement();

            BuildFolderFlyout<FlyoutAllFolders>(builder, 13, "Inbox");
            BuildFolderFlyout<FlyoutFavorites>(builder, 14, "Outbox");
            BuildFolderFlyout<FlyoutAllFolders>(builder, 15, "SentElements");
            BuildFolderFlyout<FlyoutFavorites>(builder, 16, "Drafts");
            BuildFolderFlyout<FlyoutAllFolders>(builder, 17, "DeletedElements");
        }

        /// <summary>
        /// The region gives each call its own sequence space, so the inner numbers 0 to 7 do not
        /// collide across the five buttons. The buttons are visible only while the sub navbar is
        /// collapsed.
        /// </summary>
        private void BuildNavButton(RenderTreeBuilder builder, int sequence, string folderKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxButton>(0);
            // The lambda captures folderKey per call. With this as receiver, the page re-renders
            // after the click and passes the new open flags to the flyouts.
            builder.AddComponentParameter(1, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleIsOpen(folderKey)));
            builder.AddComponentParameter(2, "CssClass", "PDM-Rotate-Text PDM-FlyoutNavBar-Button");
            builder.AddComponentParameter(3, "Id", "navbtn-" + folderKey);
            builder.AddComponentParameter(4, "RenderStyle", ButtonRenderStyle.Secondary);
            builder.AddComponentParameter(5, "RenderStyleMode", ButtonRenderStyleMode.Contained);
            builder.AddComponentParameter(6, "Text", Localizer[folderKey].Value);
            builder.AddComponentParameter(7, "Visible", !IsSubNavBarExpanded);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Parameters are set by name, so TFlyout must declare b_isToggleOpen, s_PositionTarget and
        /// s_RestrictionTarget; otherwise Blazor throws when rendering it. The position target is a
        /// CSS id selector matching the Id given in BuildNavButton.
        /// </summary>
        private void BuildFolderFlyout<TFlyout>(RenderTreeBuilder builder, int sequence, string folderKey) where TFlyout : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TFlyout>(0);
            builder.AddComponentParameter(1, "b_isToggleOpen", d_isToggleOpen[folderKey]);
            builder.AddComponentParameter(2, "s_PositionTarget", "#navbtn-" + folderKey);
            builder.AddComponentParameter(3, "s_RestrictionTarget", "#Navigation-Flyout-Overview");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Nested layout with one column and two rows, personlist at 80% and persondetails at 20%.
        /// Only the first row receives an item, the mail grid, so the 20% row stays empty.
        /// </summary>
        private void BuildContentTemplate(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "PDM-Content-Area");
            builder.OpenComponent<DxGridLayout>(2);
            builder.AddComponentParameter(3, "CssClass", "page-layout");
            builder.AddAttribute(4, "Rows", new RenderFragment(rows =>
            {
                rows.OpenComponent<DxGridLayoutRow>(0);
                rows.AddComponentParameter(1, "Areas", "personlist");
                rows.AddComponentParameter(2, "Height", "80%");
                rows.CloseComponent();

                rows.OpenComponent<DxGridLayoutRow>(3);
                rows.AddComponentParameter(4, "Areas", "persondetails");
                rows.AddComponentParameter(5, "Height", "20%");
                rows.CloseComponent();
            }));
            builder.AddAttribute(5, "Columns", new RenderFragment(columns =>
            {
                columns.OpenComponent<DxGridLayoutColumn>(0);
                columns.CloseComponent();
            }));
            builder.AddAttribute(6, "Items", new RenderFragment(items =>
            {
                items.OpenComponent<DxGridLayoutItem>(0);
                items.AddComponentParameter(1, "Column", 0);
                items.AddComponentParameter(2, "CssClass", LocalCssDebugStyle_01);
                items.AddComponentParameter(3, "Row", 0);
                items.AddAttribute(4, "Template", new RenderFragment(BuildMailGrid));
                items.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Bound to MailData, which stays null until MailAccountLoggedIn stores a result. The grid
        /// selects a single row on click, shows a group panel and uses virtual scrolling. The total
        /// summary counts the namestring field.
        /// </summary>
        private void BuildMailGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "PDM-Grid-Height-Double-High");

            builder.OpenComponent<DxGrid>(2);
            builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(4, "CssClass", "PDM-Grid-Height-Medium");
            builder.AddComponentParameter(5, "Data", MailData);
            builder.AddComponentParameter(6, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
            builder.AddComponentParameter(7, "SearchText", GridSearchText);
            builder.AddComponentParameter(8, "SelectionMode", GridSelectionMode.Single);
            builder.AddComponentParameter(9, "ShowGroupPanel", true);
            builder.AddComponentParameter(10, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(11, "SelectedDataItem", SelectedContactItem);
            builder.AddComponentParameter(12, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, value => SelectedContactItem = value));
            builder.AddAttribute(13, "Columns", new RenderFragment(BuildMailGridColumns));
            builder.AddAttribute(14, "TotalSummary", new RenderFragment(summary =>
            {
                summary.OpenComponent<DxGridSummaryItem>(0);
                summary.AddComponentParameter(1, "DisplayText", "Anzahl Personen: {0}");
                summary.AddComponentParameter(2, "FieldName", "namestring");
                summary.AddComponentParameter(3, "SummaryType", GridSummaryItemType.Count);
                summary.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(15, value => PersonGrid = (DxGrid)value);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// SortIndex sets multi-column sort priority: ReceivedDateTime (1) descending comes first,
        /// then Sender, Subject, SizeString, FirstPrediction and HasAttachments, all ascending. The
        /// received column shows abbreviated weekday, day.month.year and 24-hour time.
        /// </summary>
        private void BuildMailGridColumns(RenderTreeBuilder builder)
        {
            BuildDataColumn(builder, 0, "X", "HasAttachments", 6, GridColumnSortOrder.Ascending, "10px");
            BuildDataColumn(builder, 1, Localizer["Sender"].Value, "Sender", 2, GridColumnSortOrder.Ascending, "330px");
            BuildDataColumn(builder, 2, Localizer["Subject"].Value, "Subject", 3, GridColumnSortOrder.Ascending, "330px");
            BuildDataColumn(builder, 3, Localizer["Received"].Value, "ReceivedDateTime", 1, GridColumnSortOrder.Descending, "140px", "ddd dd.MM.yyyy HH:mm");
            BuildDataColumn(builder, 4, Localizer["Size"].Value, "SizeString", 4, GridColumnSortOrder.Ascending, "148px");
            BuildDataColumn(builder, 5, Localizer["Prediction"].Value, "FirstPrediction", 5, GridColumnSortOrder.Ascending, "148px");
        }

        /// <summary>
        /// With no displayFormat, the DisplayFormat parameter is left out and the column keeps its
        /// default formatting. The region keeps sequence numbers local, so whether sequence 2 is
        /// present does not disturb the diff of neighbouring columns.
        /// </summary>
        private void BuildDataColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, int sortIndex, GridColumnSortOrder sortOrder, string width, string displayFormat = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            if (displayFormat != null)
            {
                builder.AddComponentParameter(2, "DisplayFormat", displayFormat);
            }
            builder.AddComponentParameter(3, "FieldName", fieldName);
            builder.AddComponentParameter(4, "SortIndex", sortIndex);
            builder.AddComponentParameter(5, "SortOrder", sortOrder);
            builder.AddComponentParameter(6, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }

}

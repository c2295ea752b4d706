/*
 * Builds a project-templates page by hand-writing its Blazor render tree instead of using markup.
 * BuildRenderTree places a ViewLayout whose action bar and body come from RenderViewActions and
 * RenderViewBody. The body is a loading panel wrapping either a DevExpress grid or a card list,
 * both bound to the same _projectList; IsDetailsViewProjectList picks which one appears. A grid
 * row click reads the row's cells, loads that project's nodes through ReadProjectNodes, and
 * publishes a ProjectTab on ProjectService.ProjectTabSubject. The add button publishes a new-type
 * tab on the same subject, so whatever subscribes there opens the tabs.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Pages.ProjectPages;

public class ProjectTemplates : ComponentBase
{
    /// <summary>
    /// Shared service whose ProjectTabSubject receives every tab this page opens; OnRowClick and
    /// AddProject both publish to it.
    /// </summary>
    [Inject] public ProjectService ProjectService { get; set; } = null!;

    /// <summary>
    /// Supplies the headline, button, column and loading captions; the grid's empty-data text and
    /// the image alt text are fixed strings instead.
    /// </summary>
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    /// <summary>
    /// Single data source for both views: RenderProjectGrid binds it as grid Data and
    /// RenderProjectCards makes one Card per entry.
    /// </summary>
    private List<ProjectListEntry> _projectList = new List<ProjectListEntry>();

    /// <summary>
    /// Drives the loading panel's Visible parameter; it is set true in OnInitializedAsync and
    /// cleared by ApplyFakeSettingsForTesting or by the panel's VisibleChanged callback.
    /// </summary>
    private bool _bLoadingVisible = false;

    /// <summary>
    /// Holds a placeholder grid until the reference capture in RenderProjectGrid replaces it with
    /// the rendered grid; ColumnChooserButton_Click acts on whichever instance is stored.
    /// </summary>
    private DxGrid _projectListReference = new DxGrid();

    /// <summary>
    /// True shows the grid, false the cards; it starts true, so the grid is the first view
    /// rendered.
    /// </summary>
    private bool IsDetailsViewProjectList { get; set; } = true;

    /// <summary>
    /// Shows the blocking loading panel from the first render on; it stays up until something sets
    /// _bLoadingVisible back to false.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _bLoadingVisible = true;

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Receives a card click with the clicked entry; RenderProjectCards wires each card to it.
    /// </summary>
    private async Task OnItemClickIcon(ProjectListEntry item) { }

    /// <summary>
    /// Handles a grid row click by turning the clicked row into a project tab and publishing it to
    /// subscribers of ProjectTabSubject.
    /// </summary>
    public async Task OnRowClick(GridRowClickEventArgs args)
    {
        Subject<CommonProjectTab> projectTabSubject = ProjectService.ProjectTabSubject;
        {
            var tab = new ProjectTab { Type = EProjectTabType.Project };

            // Cells are read by field name at the clicked visible index; the null-conditional
            // ToString leaves Name or IdString null when the cell holds null.
            tab.Name = args.Grid.GetRowValue(args.VisibleIndex, "displayname")?.ToString();
            tab.IdString = args.Grid.GetRowValue(args.VisibleIndex, "idstring")?.ToString();
            tab.Type = EProjectTabType.Project;
            // The cast unboxes the cell value, so it must be a boxed long: a null cell throws
            // NullReferenceException and an int or other type throws InvalidCastException. The
            // await means the tab is published only after its nodes are loaded.
            tab.ProjectNodes = await ReadProjectNodes((long)args.Grid.GetRowValue(args.VisibleIndex, "ccrootid"));

            // ProjectTab is accepted by a Subject<CommonProjectTab>, so it is a CommonProjectTab
            // and subscribers receive it as such.
            projectTabSubject.Next(tab);
        }
    }

    /// <summary>
    /// Click target for both icons in the grid's Actions column.
    /// </summary>
    private async Task OnBookmarkClick()
    {
    }

    /// <summary>
    /// Loads all nodes under one ccroot through DataService, then gives each node an icon path and
    /// a parent key for display. Being static, it uses only its argument and the static DataService
    /// and Logger.
    /// </summary>
    private static async Task<List<Project>> ReadProjectNodes(long ccrootid)
    {
        // The four parameters send a field list under $select, "true" under $count, the root id
        // under ccroot and "false" under IgnoreTrashcan. A null result becomes an empty list, so
        // the lookup and loop below run over nothing and the log reports a count of 0.
        var project = await DataService.GetDataFromWebApiWithParams<List<Project>>(
            "/project/allnodesforccrootneo",

            [
                new DataService.DataServiceParameter
                {
                    VariableWhichHoldsValue = "nodeid, nodepos, parentkey, singlekey, nodename, filetypename, filetypeid, ccnodetypename, ccnodetypeid, typestring, filerolename, fileroleid, filesjson, filerelease",
                    UrlParaToMapParaTo = "$select",
                    Operator = DataService.DataServiceParameterOperator.And
                },
                new DataService.DataServiceParameter
                {
                    VariableWhichHoldsValue = "true",
                    UrlParaToMapParaTo = "$count",
                    Operator = DataService.DataServiceParameterOperator.And
                },
                new DataService.DataServiceParameter
                {
                    VariableWhichHoldsValue = ccrootid,
                    UrlParaToMapParaTo = "ccroot",
                    Operator = DataService.DataServiceParameterOperator.And
                },
                new DataService.DataServiceParameter
                {
                    VariableWhichHoldsValue = "false",
                    UrlParaToMapParaTo = "IgnoreTrashcan",
                    Operator = DataService.DataServiceParameterOperator.And
                }
            ]
        ) ?? new List<Project>();
        // Takes the parentkey of the first node whose ccnodetypeid is Wastebasket, or null when
        // there is none; the loop below compares every node against it.
        string? wastebasketParentId = project.Where(x => x.ccnodetypeid == (int) ECCNodeType.Wastebasket).Select(x => x.parentkey).FirstOrDefault();

        foreach (var item in project)
        {
            // Maps each filetypeid to an image path, with many ids sharing a path. Ids 1 to 74
            // have explicit cases; 0 and any other id fall to default, where only 0 goes on to the
            // node-type lookup. For example, filetypeid 75 gets "/images/file_1.svg", while
            // filetypeid 0 with ccnodetypeid Wastebasket gets "/images/trash 1.png".
            switch (item.filetypeid)
            {
                case 1:
                    item.icon = "/images/de-de.svg";
                    break;
                case 2:
                    item.icon = "/images/de-de.svg";
                    break;
                case 3:
                    item.icon = "/images/de-de.svg";
                    break;
                case 4:
                    item.icon = "/images/de-de.svg";
                    break;
                case 5:
                    item.icon = "/images/de-de.svg";
                    break;
                case 6:
                    item.icon = "/images/de-de.svg";
                    break;
                case 7:
                    item.icon = "/images/de-de.svg";
                    break;
                case 8:
                    item.icon = "/images/de-de.svg";
                    break;
                case 9:
                    item.icon = "/images/de-de.svg";
                    break;
                case 10:
                    item.icon = "/images/en-us.svg";
                    break;
                case 11:
                    item.icon = "/images/en-us.svg";
                    break;
                case 12:
                    item.icon = "/images/en-us.svg";
                    break;
                case 13:
                    item.icon = "/images/en-us.svg";
                    break;
                case 14:
                    item.icon = "/images/en-us.svg";
                    break;
                case 15:
                    item.icon = "/images/en-us.svg";
                    break;
                case 16:
                    item.icon = "/images/en-us.svg";
                    break;
                case 17:
                    item.icon = "/images/en-us.svg";
                    break;
                case 18:
                    item.icon = "/images/en-us.svg";
                    break;
                case 19:
                    item.icon = "/images/en-us.svg";
                    break;
                case 20:
                    item.icon = "/images/en-us.svg";
                    break;
                case 21:
                    item.icon = "/images/en-us.svg";
                    break;
                case 22:
                    item.icon = "/images/en-us.svg";
                    break;
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                    item.icon = "/images/word-icon 1.png";
                    break;
                case 29:
                case 30:
                case 31:
                    item.icon = "/images/en-gb.png";
                    break;
                case 32:
                    item.icon = "/images/en-us.svg";
                    break;
                case 33:
                    item.icon = "/images/en-us.svg";
                    break;
                case 34:
                    item.icon = "/images/en-us.svg";
                    break;
                case 35:
                    item.icon = "/images/en-us.svg";
                    break;
                case 36:
                    item.icon = "/images/en-us.svg";
                    break;
                case 37:
                case 38:
                    item.icon = "/images/en-gb.png";
                    break;
                case 39:
                    item.icon = "/images/en-us.svg";
                    break;
                case 40:
                case 41:
                    item.icon = "/images/en-gb.png";
                    break;
                case 42:
                    item.icon = "/images/en-us.svg";
                    break;
                case 43:
                    item.icon = "/images/en-us.svg";
                    break;
                case 44:
                    item.icon = "/images/en-us.svg";
                    break;
                case 45:
                    item.icon = "/images/en-us.svg";
                    break;
                case 46:
                    item.icon = "/images/en-us.svg";
                    break;
                case 47:
                    item.icon = "/images/en-us.svg";
                    break;
                case 48:
                    item.icon = "/images/email.svg";
                    break;
                case 49:
                case 50:
                    item.icon = "/images/de-de.svg";
                    break;
                case 51:
                    item.icon = "/images/pdf-icon 1.png";
                    break;
                case 52:
                    item.icon = "/images/en-us.svg";
                    break;
                case 53:
                case 54:
                    item.icon = "/images/de-de.svg";
                    break;
                case 55:
                    item.icon = "/images/en-us.svg";
                    break;
                case 56:
                    item.icon = "/images/en-us.svg";
                    break;
                case 57:
                    item.icon = "/images/en-us.svg";
                    break;
                case 58:
                    item.icon = "/images/de-de.svg";
                    break;
                case 59:
                case 60:
                    item.icon = "/images/de-de.svg";
                    break;
                case 61:
                    item.icon = "/images/de-de.svg";
                    break;
                case 62:
                    item.icon = "/images/de-de.svg";
                    break;
                case 63:
                    item.icon = "/images/de-de.svg";
                    break;
                case 64:
                case 65:
                    item.icon = "/images/de-de.svg";
                    break;
                case 66:
                    item.icon = "/images/de-de.svg";
                    break;
                case 67:
                    item.icon = "/images/de-de.svg";
                    break;
                case 68:
                case 69:
                case 70:
                case 71:
                case 72:
                    item.icon = "/images/excel-icon 1.png";
                    break;
                case 73:
                    item.icon = "/images/de-de.svg";
                    break;
                case 74:
                    item.icon = "/images/de-de.svg";
                    break;

                default:
                    // For filetypeid 0 the icon comes from ccnodetypeid; node types with no case
                    // here get the same generic file image as unknown file types.
                    if (item.filetypeid == 0)
                    {
                        switch (item.ccnodetypeid)
                        {
                            case (int) ECCNodeType.Wastebasket:
                                item.icon = "/images/trash 1.png";
                                break;
                            case (int) ECCNodeType.PDMRoot:
                                item.icon = "/images/Folder Closed 1.png";
                                break;
                            case (int) ECCNodeType.COOLRoot:
                                item.icon = "/images/Folder Closed 1.png";
                                break;
                            case (int) ECCNodeType.FullListDefinition:
                                item.icon = "/images/template.svg";
                                break;
                            case (int) ECCNodeType.FileCategoryDefinition:
                                item.icon = "/images/category.svg";
                                break;
                            case (int) ECCNodeType.CreateNewFilesHolder:
                                item.icon = "/images/file.svg";
                                break;
                            case (int) ECCNodeType.WriteNewFileDefinition:
                                item.icon = "/images/fileplus.svg";
                                break;
                            case (int) ECCNodeType.EmailHolder:
                                item.icon = "/images/email.svg";
                                break;
                            case (int) ECCNodeType.NodeHolder:
                                item.icon = "/images/fillist.svg";
                                break;
                            default:
                                item.icon = "/images/file_1.svg";
                                break;
                        }
                    }
                    else
                    {
                        item.icon = "/images/file_1.svg";
                    }
                    break;
            }

            // Nodes that share the wastebasket's parent, the wastebasket included, get a null
            // display parent key and so have no parent in parentkeyForDevExpress. Example: if the
            // wastebasket's parentkey is "A", every node whose parentkey is "A" gets null. With no
            // wastebasket, wastebasketParentId is null, and only nodes whose parentkey is already
            // null match, so every node effectively keeps its parentkey.
            if (item.parentkey == wastebasketParentId)
            {
                item.parentkeyForDevExpress = null;
            }
            else
            {
                item.parentkeyForDevExpress = item.parentkey;
            }
        }

        // Logs how many nodes were returned; the message text begins with "OnFocusedRowChanged",
        // which is the text to search for in logs.
        Logger.Info("OnFocusedRowChanged Projects Count: " + project.Count.ToString());

        return project;
    }

    /// <summary>
    /// Bound to the grid's FocusedRowChanged; its body is empty, so a focus change only makes the
    /// component re-render through the EventCallback.
    /// </summary>
    public async Task OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
    {
    }


    /// <summary>
    /// Publishes a tab of type New instead of a ProjectTab, so no nodes are loaded for it.
    /// </summary>
    private void AddProject()
    {
        Subject<CommonProjectTab> projectTabSubject = ProjectService.ProjectTabSubject;
        {
            // The name is the localized "AddProject" text plus the current long date in the
            // current culture; two adds on the same day get identical names.
            var tab = new CommonProjectTab
            {
                Name = $"{Localizer["AddProject"]} {DateTime.Now.ToLongDateString()}",
                Type = EProjectTabType.New
            };

            projectTabSubject.Next(tab);
        }
    }


    private void ColumnChooserButton_Click()
    {
        // Opens the column chooser on the captured grid; columns created with ShowInColumnChooser
        // false (icon and actions) are not offered there.
        _projectListReference.ShowColumnChooser();
    }

    private void ToggleProjectListView(bool isDetailsView)
    {
        // The button handlers run through EventCallbacks created with this component as receiver,
        // so the view swaps on the re-render that follows.
        IsDetailsViewProjectList = isDetailsView;
    }


    /// <summary>
    /// Assigns sample icons to _projectList by 1-based position and then hides the loading panel.
    /// Later checks override earlier ones: entry 14 first gets the %2 image and ends with
    /// "/images/en-US.svg" from %7, entry 22 ends with "/images/en-GB.svg" from %11, and entry 34
    /// ends with the %17 image. Entries matching none of the divisors keep
    /// "/images/PersonPreview.png".
    /// </summary>
    private void ApplyFakeSettingsForTesting()
    {
        var counter = 0;

        foreach (var item in _projectList)
        {
            counter++;

            item.icon = "/images/PersonPreview.png";

            if (counter % 2 == 0)
            {
                item.icon = "/images/de-DE.svg";
            }

            if (counter % 7 == 0)
            {
                item.icon = "/images/en-US.svg";
            }

            if (counter % 9 == 0)
            {
                item.icon = "/images/Obvozo_Logo.png";
            }

            if (counter % 11 == 0)
            {
                item.icon = "/images/en-GB.svg";
            }

            if (counter % 13 == 0)
            {
                item.icon = "/images/SplashLogin.png";
            }

            if (counter % 17 == 0)
            {
                item.icon = "/images/pdm_Logo_Quadrat.png";
            }
        }

        // Clearing the flag here sets the loading panel's Visible to false on the next render.
        _bLoadingVisible = false;
    }

    /// <summary>
    /// Sequence numbers run from 0 to 123 across this method and all nested fragments, and each
    /// must stay fixed for its call site, because Blazor's diff matches render-tree entries by
    /// them. Renumbering or reusing a number for another site changes how updates are matched.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ViewLayout>(0);
        builder.AddComponentParameter(1, "OffsetY", (double?)7.5);
        builder.AddComponentParameter(2, "ViewHeaderInline", true);
        builder.AddComponentParameter(3, "ViewHeadline", (string)Localizer["ProjectTemplates"]);
        builder.AddAttribute(4, "ViewActions", new RenderFragment(RenderViewActions));
        // ViewBody starts at 31 because RenderViewActions uses 5 to 30, so the numbers stay unique
        // across the whole component.
        builder.AddAttribute(31, "ViewBody", new RenderFragment(RenderViewBody));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the action bar: the add button, the column-chooser button, and two icon buttons that
    /// switch between the grid and card views.
    /// </summary>
    private void RenderViewActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "pdm-view-actions");

        builder.OpenComponent<DxButton>(7);
        builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, AddProject));
        builder.AddComponentParameter(9, "IconCssClass", "ph-thin ph-plus");
        builder.AddComponentParameter(10, "IconPosition", ButtonIconPosition.BeforeText);
        builder.AddComponentParameter(11, "RenderStyle", ButtonRenderStyle.Primary);
        builder.AddComponentParameter(12, "Text", (string)Localizer["AddProject"]);
        builder.CloseComponent();

        builder.OpenComponent<DxButton>(14);
        builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ColumnChooserButton_Click));
        builder.AddComponentParameter(16, "CssClass", "pdm-filter-btn");
        builder.AddComponentParameter(17, "IconCssClass", "ph-thin ph-funnel");
        builder.AddComponentParameter(18, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.CloseComponent();

        builder.OpenComponent<DxButton>(20);
        builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(true)));
        builder.AddComponentParameter(22, "CssClass", "pdm-icon-only-btn");
        // The two toggle buttons receive opposite values of IsDetailsViewProjectList, so exactly
        // one of them carries the active data-active value at any time.
        builder.AddComponentParameter(23, "data-active", BoolExtension.ConvertToCssString(IsDetailsViewProjectList));
        builder.AddComponentParameter(24, "IconCssClass", "ph-thin ph-list-dashes");
        builder.CloseComponent();

        builder.OpenComponent<DxButton>(26);
        builder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(false)));
        builder.AddComponentParameter(28, "CssClass", "pdm-icon-only-btn");
        builder.AddComponentParameter(29, "data-active", BoolExtension.ConvertToCssString(!IsDetailsViewProjectList));
        builder.AddComponentParameter(30, "IconCssClass", "ph-thin ph-dots-nine");
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Wraps the list in a loading panel that blocks its content while shown. Visible and
    /// VisibleChanged form a manual two-way binding to _bLoadingVisible, so a visibility change
    /// made by the panel is stored back into the field.
    /// </summary>
    private void RenderViewBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxLoadingPanel>(32);
        builder.AddComponentParameter(33, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(34, "IndicatorAreaVisible", false);
        builder.AddComponentParameter(35, "IsContentBlocked", true);
        builder.AddComponentParameter(36, "Text", (string)Localizer["ProjectsAreLoading"]);
        builder.AddComponentParameter(37, "Visible", _bLoadingVisible);
        builder.AddComponentParameter(38, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { _bLoadingVisible = value; }));
        // Only one view is in the render tree at a time; switching to cards removes the grid, and
        // _projectListReference keeps the last grid captured.
        builder.AddAttribute(39, "ChildContent", new RenderFragment(content =>
        {
            if (IsDetailsViewProjectList)
            {
                RenderProjectGrid(content);
            }
            else
            {
                RenderProjectCards(content);
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Configures the list grid over _projectList with single, click-driven selection, pages of 10
    /// rows, a always-visible filter menu and footer, and a row count in the footer summary.
    /// </summary>
    private void RenderProjectGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGrid>(40);
        builder.AddComponentParameter(41, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(42, "CssClass", "pdm-grid");
        builder.AddComponentParameter(43, "Data", _projectList);
        builder.AddComponentParameter(44, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
        builder.AddComponentParameter(45, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
        builder.AddComponentParameter(46, "FooterDisplayMode", GridFooterDisplayMode.Always);
        builder.AddComponentParameter(47, "PageSize", 10);
        builder.AddComponentParameter(48, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClick));
        builder.AddComponentParameter(49, "SelectionMode", GridSelectionMode.Single);
        builder.AddComponentParameter(50, "SkeletonRowsEnabled", (bool?)true);
        // Virtual scrolling is switched on only above one page of data: 11 entries gives true,
        // while 10 or fewer gives false.
        builder.AddComponentParameter(51, "VirtualScrollingEnabled", _projectList.Count > 10);
        builder.AddAttribute(52, "EmptyDataAreaTemplate", new RenderFragment<GridEmptyDataAreaTemplateContext>(row => empty =>
        {
            // A fixed markup string shown when _projectList is empty, not a Localizer lookup.
            empty.AddMarkupContent(53, "Es konnten keine Projekte gefunden werden.");
        }));
        builder.AddAttribute(54, "Columns", new RenderFragment(RenderProjectGridColumns));
        // Counts rows by the displayname field; this is the only summary item shown in the footer.
        builder.AddAttribute(103, "TotalSummary", new RenderFragment(summary =>
        {
            summary.OpenComponent<DxGridSummaryItem>(104);
            summary.AddComponentParameter(105, "FieldName", "displayname");
            summary.AddComponentParameter(106, "SummaryType", GridSummaryItemType.Count);
            summary.CloseComponent();
        }));
        // After each render this stores the live grid instance, which ColumnChooserButton_Click
        // then uses.
        builder.AddComponentReferenceCapture(107, value => _projectListReference = (DxGrid)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Defines five columns: icon, name, creation date, last-opened time and row actions. The icon
    /// and actions columns cannot be sorted and are left out of the column chooser.
    /// </summary>
    private void RenderProjectGridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridDataColumn>(55);
        builder.AddComponentParameter(56, "AllowSort", (bool?)false);
        builder.AddComponentParameter(57, "Caption", " ");
        builder.AddComponentParameter(58, "FieldName", "icon");
        builder.AddComponentParameter(59, "ShowInColumnChooser", false);
        builder.AddComponentParameter(60, "Width", "7.5rem");
        // Uses the cell's display text, the entry's icon path, as the image source, so the path
        // set on each entry is what loads.
        builder.AddAttribute(61, "CellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(context => cell =>
        {
            cell.OpenElement(62, "img");
            cell.AddAttribute(63, "alt", "Data Icon");
            cell.AddAttribute(64, "class", "pdm-grid-image");
            cell.AddAttribute(65, "src", context.DisplayText);
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(67);
        builder.AddComponentParameter(68, "Caption", (string)Localizer["Name"]);
        builder.AddComponentParameter(69, "FieldName", "displayname");
        builder.AddComponentParameter(70, "Width", "100%");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(72);
        builder.AddComponentParameter(73, "Caption", (string)Localizer["DateCreated"]);
        // Dates in this column show as day.month.year with a dot separator, for example
        // 05.03.2024.
        builder.AddComponentParameter(74, "DisplayFormat", "dd.MM.yyyy");
        builder.AddComponentParameter(75, "FieldName", "created");
        builder.AddComponentParameter(76, "Width", "8rem");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(78);
        builder.AddComponentParameter(79, "Caption", (string)Localizer["LastOpenedAt"]);
        builder.AddComponentParameter(80, "FieldName", "lastedopened");
        builder.AddComponentParameter(81, "Width", "11rem");
        // Wraps the last-opened text in a div carrying the pdm-last-opened-column class for
        // styling; the value itself is shown unchanged.
        builder.AddAttribute(82, "CellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(context => cell =>
        {
            cell.OpenElement(83, "div");
            cell.AddAttribute(84, "class", "pdm-last-opened-column");
            cell.AddContent(85, context.DisplayText);
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(87);
        builder.AddComponentParameter(88, "AllowSort", (bool?)false);
        builder.AddComponentParameter(89, "Caption", " ");
        builder.AddComponentParameter(90, "FieldName", "Actions");
        builder.AddComponentParameter(91, "ShowInColumnChooser", false);
        builder.AddComponentParameter(92, "Width", "5rem");
        // The Actions field only anchors a template column; both icons in it send their click to
        // OnBookmarkClick.
        builder.AddAttribute(93, "CellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(context => cell =>
        {
            cell.OpenElement(94, "div");
            cell.AddAttribute(95, "class", "pdm-grid-actions");

            cell.OpenElement(96, "i");
            cell.AddAttribute(97, "class", "ph-thin ph-bookmark-simple");
            cell.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBookmarkClick));
            cell.CloseElement();

            cell.OpenElement(100, "i");
            cell.AddAttribute(101, "class", "ph-thin ph-dots-three");
            cell.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBookmarkClick));
            cell.CloseElement();

            cell.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one Card per _projectList entry in list order, with the icon in the header, the name
    /// as title, the creation value as subtitle, and the localized label plus last-opened value in
    /// the footer.
    /// </summary>
    private void RenderProjectCards(RenderTreeBuilder builder)
    {
        builder.OpenElement(108, "div");
        builder.AddAttribute(109, "class", "pdm-project-card-view");

        foreach (var item in _projectList)
        {
            // Every card reuses sequence numbers 110 to 123; with no key set, Blazor matches cards
            // between renders by their position in the list.
            builder.OpenComponent<Card>(110);
            // Each iteration's item is captured separately by the lambda, so each card passes its
            // own entry to OnItemClickIcon.
            builder.AddComponentParameter(111, "Click", EventCallback.Factory.Create(this, new Func<Task>(() => OnItemClickIcon(item))));
            builder.AddAttribute(112, "CardHeader", new RenderFragment(header =>
            {
                header.OpenElement(113, "img");
                header.AddAttribute(114, "class", "pdm-card-img");
                header.AddAttribute(115, "src", item.icon);
                header.CloseElement();
            }));
            builder.AddAttribute(116, "CardTitle", new RenderFragment(title =>
            {
                title.AddContent(117, item.name);
            }));
            builder.AddAttribute(118, "CardSubtitle", new RenderFragment(subtitle =>
            {
                subtitle.AddContent(119, item.created);
            }));
            builder.AddAttribute(120, "CardFooter", new RenderFragment(footer =>
            {
                footer.AddContent(121, (string)Localizer["LastOpenedAt"]);
                footer.AddContent(122, " ");
                footer.AddContent(123, item.lastedopened);
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}

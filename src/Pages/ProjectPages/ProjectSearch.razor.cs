/*
 * Shows the projects that match a search term, either as a DevExpress grid or as a set of cards,
 * inside a ViewLayout with action buttons. On initialization it sets the headline, shows a loading
 * panel, loads the matching ProjectListEntry list, assigns icons and hides the panel again.
 * Clicking a grid row reads that row's root id, loads every node under that root from the web API,
 * gives each node an icon and a tree parent key, and publishes a ProjectTab through
 * ProjectService.ProjectTabSubject; the add button publishes a new-project tab the same way. The
 * markup is built by hand with RenderTreeBuilder, and IsDetailsViewProjectList, _projectList and
 * _bLoadingVisible are the state every render reads.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System.Linq;
using System.Threading.Tasks;
using static DorlaBex.Shared.Services.DataService;
using Task = System.Threading.Tasks.Task;

namespace DorlaBex.Pages.ProjectPages
{
    /// <summary>
    /// Derives straight from ComponentBase and supplies its own BuildRenderTree, so every element
    /// and component it shows is declared in the render methods below, and any change of layout is
    /// made there.
    /// </summary>
    public class ProjectSearch : ComponentBase
    {
        /// <summary>
        /// Source of the tab subject that OnRowClick and AddProject publish to; both dereference it
        /// with the null-forgiving operator, so they rely on the service being registered and
        /// injected.
        /// </summary>
        [Inject]
        public ProjectService? ProjectService { get; set; } = null;
        /// <summary>
        /// Resolves the headline, button text, loading text, column captions and card footer label,
        /// each through a resource key such as "SearchResultFor" or "LastOpenedAt".
        /// </summary>
        [Inject]
        IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;


        /// <summary>
        /// Search results bound to the grid and iterated by the card view; replaced as a whole in
        /// OnInitializedAsync, and it starts empty so the first render shows no rows instead of
        /// failing on null.
        /// </summary>
        private List<ProjectListEntry> _projectList = [];
        /// <summary>
        /// Drives the loading panel's Visible parameter; it is set before loading, cleared in
        /// ApplyFakeSettingsForTesting, and also written back by the panel through VisibleChanged.
        /// </summary>
        private bool _bLoadingVisible = false;
        /// <summary>
        /// Replaced by the component reference capture in RenderProjectGrid whenever the grid
        /// renders; the initial instance only keeps the field non-null before then.
        /// </summary>
        private DevExpress.Blazor.DxGrid _projectListReference = new();
        /// <summary>
        /// True selects the grid and false the cards; RenderProjectList branches on it, and the two
        /// view toggle buttons take their data-active values from it and from its negation.
        /// </summary>
        private bool IsDetailsViewProjectList { get; set; } = true;
        /// <summary>
        /// Search text handed to ReadSearchedProjects and shown quoted in the headline; it is read
        /// only in OnInitializedAsync, which runs once per instance, so a new value on an existing
        /// instance neither reloads nor retitles the list.
        /// </summary>
        [Parameter]
        public required string SearchTerm { get; set; }
        
        /// <summary>
        /// Headline passed to ViewLayout; for example a term of abc gives the localized
        /// SearchResultFor text, a space, then "abc" in double quotes.
        /// </summary>
        private string _title = "";


        /// <summary>
        /// Loads the results in two render passes: the first StateHasChanged shows the loading
        /// panel before the await, and the second shows the list once it has arrived and the panel
        /// flag has been cleared.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Built before the first StateHasChanged so the first render already carries the
            // headline.
            _title = $"{Localizer["SearchResultFor"]} \"{SearchTerm}\"";

            // Flag set and a render requested before the await, so the panel covers the content
            // while the search runs.
            _bLoadingVisible = true;
            StateHasChanged();

            // The whole list is swapped in at once after the await; until then the grid binds to
            // the empty list.
            _projectList = await ProjectListEntry.ReadSearchedProjects(SearchTerm);            
            // Must run before the following StateHasChanged, because it is where _bLoadingVisible
            // is set back to false; without it the panel would stay visible over the results.
            ApplyFakeSettingsForTesting();
            StateHasChanged();
            
            await base.OnInitializedAsync();
        }      

        private async Task OnItemClickIcon(ProjectListEntry item)
        {

        }

        // When a Project is chosen form the ProjectSearchView. It opens up in a new Tab
        public async Task OnRowClick(GridRowClickEventArgs args)
        {
            // https://docs.devexpress.com/Blazor/DevExpress.Blazor.GridDataColumn.CellDisplayTemplate?v=20.2 Achtung "v=20.2"
            var projectSubject = ProjectService?.ProjectTabSubject;
            // Reads three row fields by column name, so those names must exist on the grid's data
            // items; the casts to string and long throw InvalidCastException if the stored values
            // have other types. The tab is published only after ReadProjectNodes has finished, so
            // subscribers receive it with its node list already filled.
            var tab = new ProjectTab()
            {
                Name = (string)args.Grid.GetRowValue(args.VisibleIndex, "displayname"),
                IdString = (string)args.Grid.GetRowValue(args.VisibleIndex, "idstring"),
                Type = EProjectTabType.Project,
                ProjectNodes = await ReadProjectNodes((long)args.Grid.GetRowValue(args.VisibleIndex, "ccrootid"))
            };

            // Hands the tab to whatever listens on the subject; the component keeps no reference
            // to it afterwards.
            projectSubject!.Next(tab);
        }

        private async Task OnBookmarkClick()
        {
        }

        /// <summary>
        /// Fetches every node of the project with the given root id and prepares it for display:
        /// each node gets an icon path from its file type or node type, and the nodes sharing the
        /// wastebasket's parent get a null parentkeyForDevExpress while all others copy their
        /// parentkey. A null response becomes an empty list, so the loop is skipped and an empty
        /// list is returned rather than null.
        /// </summary>
        private static async Task<List<Project>> ReadProjectNodes(long ccrootid)
        {
            // Four parameters, all combined with And: a $select field list, $count set to "true",
            // the root id under ccroot and IgnoreTrashcan set to "false"; the root id is passed as
            // a long, the others as strings.
            var project = await DataService.GetDataFromWebApiWithParams<List<Project>>("/project/allnodesforccrootneo", new DataServiceParameter[] {
                    new DataServiceParameter()
                    {
                        // The loop below reads filetypeid, ccnodetypeid and parentkey, so these
                        // must stay in this field list for the icon and parent key logic to see
                        // real values.
                        VariableWhichHoldsValue = "nodeid, nodepos, parentkey, singlekey, nodename, filetypename, filetypeid, ccnodetypename, ccnodetypeid, typestring, filerolename, fileroleid, filesjson, filerelease",
                        UrlParaToMapParaTo = "$select",
                        Operator = DataServiceParameterOperator.And
                    },
                    new DataServiceParameter()
                    {
                        VariableWhichHoldsValue = "true",
                        UrlParaToMapParaTo = "$count",
                        Operator = DataServiceParameterOperator.And
                    },
                    new DataServiceParameter()
                    {
                        VariableWhichHoldsValue = ccrootid,
                        UrlParaToMapParaTo = "ccroot",
                        Operator = DataServiceParameterOperator.And
                    },
                        new DataServiceParameter()
                    {
                        VariableWhichHoldsValue = "false",
                        UrlParaToMapParaTo = "IgnoreTrashcan",
                        Operator = DataServiceParameterOperator.And
                    }
                }
                ) ?? new List<Project>();
            
            // fetching the id of the wastebasket allows for adding the ability to restore deleted nodes to the tree view
            // 1200 is the ccnodetypeid for the wastebasket node
            var wastebasketParentId = project.Where(x => x.ccnodetypeid == (int) ECCNodeType.Wastebasket).Select(x => x.parentkey).FirstOrDefault();

            // Changes the deserialized nodes in place; the same list and the same objects are
            // returned to the caller.
            foreach (Project item in project)
            {
                // Ids 1 to 74 map to a fixed image through grouped case labels, and several groups
                // share an image: for example 10 to 22, 32 to 36, 39, 42 to 47, 52 and 55 to 57
                // all give the en-us image. Any other id reaches the default branch.
                switch (item.filetypeid)
                {
                    /* de-de */
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        item.icon = "/images/de-de.svg";
                        break;

                    /* en-us */
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                        item.icon = "/images/en-us.svg";
                        break;

                    /* word-icon */
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                        item.icon = "/images/word-icon 1.png";
                        break;

                    /* en-gb */
                    case 29:
                    case 30:
                    case 31:
                        item.icon = "/images/en-gb.png";
                        break;

                    case 32:
                    case 33:
                    case 34:
                    case 35:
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
                    case 43:
                    case 44:
                    case 45:
                    case 46:
                    case 47:
                        item.icon = "/images/en-us.svg";
                        break;

                    /* email icon */
                    case 48:
                        item.icon = "/images/email.svg";
                        break;

                    case 49:
                    case 50:
                        item.icon = "/images/de-de.svg";
                        break;

                    /* pdf-icon */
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
                    case 56:
                    case 57:
                        item.icon = "/images/en-us.svg";
                        break;

                    case 58:
                    case 59:
                    case 60:
                        item.icon = "/images/de-de.svg";
                        break;

                    case 61:
                    case 62:
                    case 63:
                    case 64:
                    case 65:
                    case 66:
                    case 67:
                        item.icon = "/images/de-de.svg";
                        break;

                    /* excel-icon */
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                    case 72:
                        item.icon = "/images/excel-icon 1.png";
                        break;

                    case 73:
                    case 74:
                        item.icon = "/images/de-de.svg";
                        break;

                    // Covers every id outside 1 to 74, including 0 and negative values; only 0 is
                    // looked up by node type, and every other unmatched id gets the generic file
                    // image.
                    default:
                        // no file type -> Project Folder or some other node
                        if (item.filetypeid == 0)
                        {
                            // A node type without a case here falls back to the same generic file
                            // image as an unknown file type.
                            switch (item.ccnodetypeid)
                            {
                                case (int) ECCNodeType.Wastebasket: // Papierkorb
                                    item.icon = "/images/trash 1.png";
                                    break;

                                case (int) ECCNodeType.PDMRoot: // Ordner
                                case (int) ECCNodeType.COOLRoot: // Ordner2
                                    item.icon = "/images/Folder Closed 1.png";
                                    break;

                                case (int) ECCNodeType.FullListDefinition: // Vorlage
                                    item.icon = "/images/template.svg";
                                    break;

                                case (int) ECCNodeType.FileCategoryDefinition: // Mail-Vorlage
                                    item.icon = "/images/category.svg";
                                    break;

                                case (int) ECCNodeType.CreateNewFilesHolder: // Datei
                                    item.icon = "/images/file.svg";
                                    break;

                                case (int) ECCNodeType.WriteNewFileDefinition: // Plandatei
                                    item.icon = "/images/fileplus.svg";
                                    break;

                                case (int) ECCNodeType.EmailHolder: // Mail
                                    item.icon = "/images/email.svg";
                                    break;

                                case (int) ECCNodeType.NodeHolder: // Wasserzeichenordner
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

                // wastebasketParentId is the parentkey of the first wastebasket node, so this
                // matches the wastebasket itself and all of its siblings. If the list has no
                // wastebasket, FirstOrDefault yields the default value of parentkey's type, and
                // only nodes whose parentkey equals that default take this branch.
                if (item.parentkey == wastebasketParentId)
                {
                    item.parentkeyForDevExpress =  null;
                }
                else
                {
                    item.parentkeyForDevExpress = item.parentkey;
                }
            }

            Logger.Info($"OnFocusedRowChanged Projects Count: {project.Count}");

            return project;
        }




        public async Task OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
        {
        }
       
        /// <summary>
        /// Opens an empty tab for creating a project; the name joins the localized AddProject text
        /// with today's long date in the current culture, so two tabs opened on the same day get
        /// the same name.
        /// </summary>
        private void AddProject()
        {
            var projectService = ProjectService?.ProjectTabSubject;
            projectService!.Next(new CommonProjectTab()
            {
                Name = $"{Localizer["AddProject"]} {DateTime.Now.ToLongDateString()}",
                Type = EProjectTabType.New
            });
        }

        /// <summary>
        /// Opens DevExpress's column chooser on the grid captured in RenderProjectGrid; the icon
        /// and Actions columns are left out of it through ShowInColumnChooser set to false.
        /// </summary>
        private void ColumnChooserButton_Click()
        {
            _projectListReference.ShowColumnChooser();
        }

        /// <summary>
        /// Called from the two view buttons; their callbacks are created with this component as
        /// receiver, so the component re-renders after the call and RenderProjectList switches
        /// between grid and cards.
        /// </summary>
        private void ToggleProjectListView(bool isDetailsView)
        {
            IsDetailsViewProjectList = isDetailsView;
        }

        private void ApplyFakeSettingsForTesting()
        {
            // The counter is 1-based and later checks overwrite earlier ones; for example the 14th
            // entry first gets de-DE because 14 is even, then en-US because 14 is a multiple of 7,
            // while the 1st entry keeps PersonPreview.
            int i = 0;
            foreach (var item in _projectList)
            {
                i += 1;
                item.icon = "/images/PersonPreview.png";
                if (i % 2 == 0)
                {
                    item.icon = "/images/de-DE.svg";
                }
                if (i % 7 == 0)
                {
                    item.icon = "/images/en-US.svg";
                }
                if (i % 9 == 0)
                {
                    item.icon = "/images/Obvozo_Logo.png";
                }
                if (i % 11 == 0)
                {
                    item.icon = "/images/en-GB.svg";
                }
                if (i % 13 == 0)
                {
                    item.icon = "/images/SplashLogin.png";
                }
                if (i % 17 == 0)
                {
                    item.icon = "/images/pdm_Logo_Quadrat.png";
                }
            }
            // The only place in the load path that hides the loading panel, which is why
            // OnInitializedAsync calls this method before its second StateHasChanged.
            _bLoadingVisible = false;
        }

        /// <summary>
        /// Wraps everything in ViewLayout; parameters are matched by name at runtime, so a
        /// misspelled name or a value of the wrong type fails when the layout's parameters are set,
        /// not at compile time. The two fragments are method groups, so they read the current
        /// fields on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ViewLayout>(0);
            builder.AddComponentParameter(1, "OffsetY", (double?)7.5);
            builder.AddComponentParameter(2, "ViewHeaderInline", true);
            builder.AddComponentParameter(3, "ViewHeadline", _title);
            builder.AddAttribute(4, "ViewActions", (RenderFragment)RenderViewActions);
            builder.AddAttribute(5, "ViewBody", (RenderFragment)RenderViewBody);
            builder.CloseComponent();
        }

        /// <summary>
        /// Four buttons in one div: add project, column chooser, and a pair that switches to grid
        /// or card view. The sequence numbers are fixed per call site so the renderer can match the
        /// buttons across renders.
        /// </summary>
        private void RenderViewActions(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pdm-view-actions");

            builder.OpenComponent<DxButton>(2);
            builder.AddComponentParameter(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, AddProject));
            builder.AddComponentParameter(4, "IconCssClass", "ph-thin ph-plus");
            builder.AddComponentParameter(5, "IconPosition", ButtonIconPosition.BeforeText);
            builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(7, "Text", Localizer["AddProject"].Value);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n\r\n\t\t\t");

            builder.OpenComponent<DxButton>(9);
            builder.AddComponentParameter(10, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ColumnChooserButton_Click));
            builder.AddComponentParameter(11, "CssClass", "pdm-filter-btn");
            builder.AddComponentParameter(12, "IconCssClass", "ph-thin ph-funnel");
            builder.AddComponentParameter(13, "RenderStyle", ButtonRenderStyle.Secondary);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n\r\n\t\t\t");

            builder.OpenComponent<DxButton>(15);
            // The lambda fixes the argument, so this button always switches to the grid and the
            // next one always to the cards.
            builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(true)));
            builder.AddComponentParameter(17, "CssClass", "pdm-icon-only-btn");
            // One button passes the flag and the other its negation, so the two always receive
            // values built from opposite booleans.
            builder.AddComponentParameter(18, "data-active", IsDetailsViewProjectList.ConvertToCssString());
            builder.AddComponentParameter(19, "IconCssClass", "ph-thin ph-list-dashes");
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\r\n\r\n\t\t\t");

            builder.OpenComponent<DxButton>(21);
            builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(false)));
            builder.AddComponentParameter(23, "CssClass", "pdm-icon-only-btn");
            builder.AddComponentParameter(24, "data-active", (!IsDetailsViewProjectList).ConvertToCssString());
            builder.AddComponentParameter(25, "IconCssClass", "ph-thin ph-dots-nine");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The loading panel shades and blocks its child content while _bLoadingVisible is true;
        /// the list is rendered inside it in both states, so the grid or cards sit behind the panel
        /// while loading.
        /// </summary>
        private void RenderViewBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxLoadingPanel>(0);
            builder.AddComponentParameter(1, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(2, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "Text", Localizer["ProjectsAreLoading"].Value);
            builder.AddComponentParameter(5, "Visible", _bLoadingVisible);
            // Keeps the field in step when the panel changes its own visibility, so the next
            // render does not push the old value back.
            builder.AddComponentParameter(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { _bLoadingVisible = value; }));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)RenderProjectList);
            builder.CloseComponent();
        }

        /// <summary>
        /// Only one of the two views is in the tree at a time; switching removes the other, so the
        /// grid's paging, sorting and filter state is lost when the cards are shown and a new grid
        /// is created on switching back.
        /// </summary>
        private void RenderProjectList(RenderTreeBuilder builder)
        {
            if (IsDetailsViewProjectList)
            {
                RenderProjectGrid(builder);
            }
            else
            {
                RenderProjectCards(builder);
            }
        }

        /// <summary>
        /// Single-row selection, with a row click that opens the project tab; the footer counts
        /// rows by displayname, and the empty-data template shows a fixed German message when the
        /// list is empty.
        /// </summary>
        private void RenderProjectGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGrid>(0);
            builder.AddComponentParameter(1, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(2, "CssClass", "pdm-grid");
            builder.AddComponentParameter(3, "Data", _projectList);
            builder.AddComponentParameter(4, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
            builder.AddComponentParameter(5, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
            builder.AddComponentParameter(6, "FooterDisplayMode", GridFooterDisplayMode.Always);
            builder.AddComponentParameter(7, "PageSize", 10);
            builder.AddComponentParameter(8, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClick));
            builder.AddComponentParameter(9, "SelectionMode", GridSelectionMode.Single);
            builder.AddComponentParameter(10, "SkeletonRowsEnabled", (bool?)true);
            // Evaluated on every render from the current list; with PageSize 10, a result of 10
            // rows stays paged and 11 or more switches to virtual scrolling.
            builder.AddComponentParameter(11, "VirtualScrollingEnabled", _projectList.Count > 10);
            builder.AddAttribute(12, "EmptyDataAreaTemplate", (RenderFragment<GridEmptyDataAreaTemplateContext>)(context => empty =>
            {
                empty.AddMarkupContent(0, "\r\n\r\n\t\t\t\t\t\tEs konnten keine Projekte gefunden werden.\r\n\r\n\t\t\t\t\t");
            }));
            builder.AddAttribute(13, "Columns", (RenderFragment)RenderProjectGridColumns);
            builder.AddAttribute(14, "TotalSummary", (RenderFragment)(summary =>
            {
                summary.OpenComponent<DxGridSummaryItem>(0);
                summary.AddComponentParameter(1, "FieldName", "displayname");
                summary.AddComponentParameter(2, "SummaryType", GridSummaryItemType.Count);
                summary.CloseComponent();
            }));
            // Stores the live grid instance each time it renders, which is the instance
            // ColumnChooserButton_Click works on.
            builder.AddComponentReferenceCapture(15, value => _projectListReference = (DxGrid)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Five columns: icon image, name, creation date, last opened value and action icons; the
        /// other columns have fixed widths and the name column is set to 100% to take the remaining
        /// space.
        /// </summary>
        private void RenderProjectGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "AllowSort", (bool?)false);
            builder.AddComponentParameter(2, "Caption", " ");
            builder.AddComponentParameter(3, "FieldName", "icon");
            builder.AddComponentParameter(4, "ShowInColumnChooser", false);
            builder.AddComponentParameter(5, "Width", "7.5rem");
            // The cell is an img whose src is the column's display text, that is the icon path set
            // on the entry, so icon values must be usable image URLs.
            builder.AddAttribute(6, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "img");
                cell.AddAttribute(1, "alt", "Data Icon");
                cell.AddAttribute(2, "class", "pdm-grid-image");
                cell.AddAttribute(3, "src", context.DisplayText);
                cell.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\r\n\r\n\t\t\t\t\t\t");

            builder.OpenComponent<DxGridDataColumn>(8);
            builder.AddComponentParameter(9, "Caption", Localizer["Name"].Value);
            builder.AddComponentParameter(10, "FieldName", "displayname");
            builder.AddComponentParameter(11, "Width", "100%");
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\r\n\r\n\t\t\t\t\t\t");

            builder.OpenComponent<DxGridDataColumn>(13);
            builder.AddComponentParameter(14, "Caption", Localizer["DateCreated"].Value);
            // Shows the created value as two-digit day, two-digit month and four-digit year
            // separated by literal dots, the same in every UI culture.
            builder.AddComponentParameter(15, "DisplayFormat", "dd.MM.yyyy");
            builder.AddComponentParameter(16, "FieldName", "created");
            builder.AddComponentParameter(17, "Width", "8rem");
            builder.CloseComponent();
            builder.AddMarkupContent(18, "\r\n\r\n\t\t\t\t\t\t");

            builder.OpenComponent<DxGridDataColumn>(19);
            builder.AddComponentParameter(20, "Caption", Localizer["LastOpenedAt"].Value);
            builder.AddComponentParameter(21, "FieldName", "lastedopened");
            builder.AddComponentParameter(22, "Width", "11rem");
            // Wraps the display text in a div with the pdm-last-opened-column class so styles can
            // target it; no format is set, so the text is the grid's default display text for
            // lastedopened.
            builder.AddAttribute(23, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "pdm-last-opened-column");
                cell.AddContent(2, context.DisplayText);
                cell.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(24, "\r\n\r\n\t\t\t\t\t\t");

            builder.OpenComponent<DxGridDataColumn>(25);
            builder.AddComponentParameter(26, "AllowSort", (bool?)false);
            builder.AddComponentParameter(27, "Caption", " ");
            builder.AddComponentParameter(28, "FieldName", "Actions");
            builder.AddComponentParameter(29, "ShowInColumnChooser", false);
            builder.AddComponentParameter(30, "Width", "5rem");
            // Two icons per row, both wired to OnBookmarkClick; sorting and the column chooser are
            // turned off for this column.
            builder.AddAttribute(31, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "pdm-grid-actions");
                cell.OpenElement(2, "i");
                cell.AddAttribute(3, "class", "ph-thin ph-bookmark-simple");
                cell.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBookmarkClick));
                cell.CloseElement();
                cell.AddMarkupContent(5, "\r\n\r\n\t\t\t\t\t\t\t\t\t");
                cell.OpenElement(6, "i");
                cell.AddAttribute(7, "class", "ph-thin ph-dots-three");
                cell.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBookmarkClick));
                cell.CloseElement();
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Card view over the same _projectList: the header shows the entry's icon, the title its
        /// name, the subtitle its creation value, and the footer the localized LastOpenedAt label,
        /// a space and the last opened value.
        /// </summary>
        private void RenderProjectCards(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pdm-project-card-view");
            // Every card uses the same sequence numbers and no key is set, so the renderer matches
            // cards by position and a reordered list updates existing cards in place.
            foreach (var item in _projectList)
            {
                builder.OpenComponent<Shared.Components.Card>(2);
                // foreach gives each iteration its own item variable, so each card's callback
                // receives the entry that card shows.
                builder.AddComponentParameter(3, "Click", EventCallback.Factory.Create(this, new Func<Task>(() => OnItemClickIcon(item))));
                builder.AddAttribute(4, "CardHeader", (RenderFragment)(header =>
                {
                    header.OpenElement(0, "img");
                    header.AddAttribute(1, "class", "pdm-card-img");
                    header.AddAttribute(2, "src", item.icon);
                    header.CloseElement();
                }));
                builder.AddAttribute(5, "CardTitle", (RenderFragment)(title =>
                {
                    title.AddContent(0, item.name);
                }));
                builder.AddAttribute(6, "CardSubtitle", (RenderFragment)(subtitle =>
                {
                    subtitle.AddContent(0, item.created);
                }));
                builder.AddAttribute(7, "CardFooter", (RenderFragment)(footer =>
                {
                    footer.AddContent(0, Localizer["LastOpenedAt"].Value);
                    footer.AddContent(1, " ");
                    footer.AddContent(2, item.lastedopened);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
    }
}

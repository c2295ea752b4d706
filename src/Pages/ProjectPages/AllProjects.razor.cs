/*
 * Shows a list of projects as a DevExpress grid or as cards and opens a clicked project as a tab.
 * On initialization it loads the list with an empty search text, sets each entry's icon and clears
 * the loading flag. It then renders a view layout with an action bar and a loading panel that
 * wraps either the grid or the cards. A grid row click loads that row's root nodes from the web
 * API through ReadProjectNodes and pushes a project tab to ProjectService.ProjectTabSubject. The
 * add button pushes a new-project tab the same way, and the view toggles flip
 * IsDetailsViewProjectList, which picks the panel content on the next render.
 */
using System.Linq.Expressions;

using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using DorlaBex.Shared.Components;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;

using static DorlaBex.Shared.Services.DataService;

namespace DorlaBex.Pages.ProjectPages;

public class AllProjects : ComponentBase
{
	/// <summary>
	/// Supplies the ProjectTabSubject that both OnRowClick and AddProject push tabs into.
	/// </summary>
	[Inject]
	public ProjectService ProjectService { get; set; } = null;

	/// <summary>
	/// Filled once in OnInitializedAsync and used as the data for both the grid and the card view;
	/// it starts empty, so the first render shows no rows.
	/// </summary>
	private List<ProjectListEntry> _projectList = new List<ProjectListEntry>();
	/// <summary>
	/// Bound to the loading panel's Visible parameter; it is set true before loading and set false
	/// again inside ApplyFakeSettingsForTesting.
	/// </summary>
	private bool _bLoadingVisible = false;
	/// <summary>
	/// Holds a DxGrid that is never rendered until the reference capture in
	/// BuildLoadingPanelContent replaces it with the grid that is actually on screen.
	/// </summary>
	private DxGrid _projectListReference = new DxGrid();
	/// <summary>
	/// True renders the grid, false renders the cards; the two toggle buttons in the action bar set
	/// it.
	/// </summary>
	private bool IsDetailsViewProjectList { get; set; } = true;

	[Inject]
	private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null;


	/// <summary>
	/// The first StateHasChanged renders the loading panel as visible before the await yields. The
	/// second renders the loaded list once ApplyFakeSettingsForTesting has cleared the loading
	/// flag.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		_bLoadingVisible = true;

		StateHasChanged();
		_projectList = await ProjectListEntry.ReadSearchedProjects("");
		// Must run after the list is assigned, because it loops over _projectList and also hides
		// the loading panel.
		ApplyFakeSettingsForTesting();

		StateHasChanged();

		await base.OnInitializedAsync();
	}

	private async Task OnItemClickIcon(ProjectListEntry item)
	{


	}

	/// <summary>
	/// Builds a project tab from the clicked row and publishes it. The node list is awaited before
	/// Next is called, so subscribers receive a tab whose ProjectNodes are already loaded.
	/// </summary>
	public async Task OnRowClick(GridRowClickEventArgs args)
	{
		Subject<CommonProjectTab> projectTabSubject = ProjectService.ProjectTabSubject;


		// Row values are read by field name and unboxed. A ccrootid that is null or not a long
		// makes the cast throw before any tab is sent.
		ProjectTab tab=new ProjectTab() { 
			Name = (string)args.Grid.GetRowValue(args.VisibleIndex, "displayname"), 
			IdString = (string)args.Grid.GetRowValue(args.VisibleIndex, "idstring"), 
			Type = EProjectTabType.Project,
			ProjectNodes = await ReadProjectNodes((long)args.Grid.GetRowValue(args.VisibleIndex, "ccrootid")) 
		};

		
		projectTabSubject.Next(tab);
	}

	private async Task OnBookmarkClick()
	{

	}

	/// <summary>
	/// Queries the allnodesforccrootneo endpoint for every node under one ccroot and prepares each
	/// node for display. It sets an icon from filetypeid, or from ccnodetypeid when filetypeid is
	/// 0. It also sets a display parent key in which nodes that sit beside the wastebasket get no
	/// parent.
	/// </summary>
	private static async Task<List<Project>> ReadProjectNodes(long ccrootid)
	{

		// The $select list names the node fields the endpoint should return; the loop below reads
		// filetypeid, ccnodetypeid and parentkey from them.
		string selectstring = $"nodeid, nodepos, parentkey, singlekey, nodename, filetypename, filetypeid, ccnodetypename, ccnodetypeid, typestring, filerolename, fileroleid, filesjson, filerelease";

		DataServiceParameter selectParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = selectstring,
			UrlParaToMapParaTo = "$select",
			Operator = DataServiceParameterOperator.And
		};

		string countstring = $"true";

		DataServiceParameter countParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = countstring,
			UrlParaToMapParaTo = "$count",
			Operator = DataServiceParameterOperator.And
		};


		// Restricts the query to the root passed in from the clicked row.
		DataServiceParameter dataServiceParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = ccrootid,
			UrlParaToMapParaTo = "ccroot",
			Operator = DataServiceParameterOperator.And
		};

		string ignoreTrashcanstring = $"false";

		DataServiceParameter ignoreTrashcanParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = ignoreTrashcanstring,
			UrlParaToMapParaTo = "IgnoreTrashcan",
			Operator = DataServiceParameterOperator.And
		};


		// All four parameters use the And operator and go to the web API together.
		DataServiceParameter[] arDataServiceParam = [selectParam, countParam, dataServiceParam, ignoreTrashcanParam];



		// A null response becomes an empty list, so the loop and the Count log below run safely
		// and the tab gets no nodes.
		List<Project> project = await DataService.GetDataFromWebApiWithParams<List<Project>>($"/project/allnodesforccrootneo", arDataServiceParam) ?? new List<Project>();

		// The parent key of the first wastebasket node; null if the result has no wastebasket.
		string wastebasketParentId = project
			.Where(x => x.ccnodetypeid == (int) ECCNodeType.Wastebasket)
			.Select(x => x.parentkey)
			.FirstOrDefault();


		foreach (Project item in project)
		{
			int filetypeid = item.filetypeid;

			// Each filetypeid from 1 to 74 maps to one of the fixed images. For example, 51 gives
			// the pdf icon, 48 the email icon and 68 to 72 the excel icon, while 73 and 74 share
			// the image of 58 to 67. Any id outside 1 to 74 falls to the default branch.
			switch (filetypeid)
			{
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
				case 55:
				case 56:
				case 57:
					item.icon = "/images/en-us.svg";
					break;
				case 53:
				case 54:
					item.icon = "/images/de-de.svg";
					break;
				case 58:
				case 59:
				case 60:
				case 61:
				case 62:
				case 63:
				case 64:
				case 65:
				case 66:
				case 67:
				case 73:
				case 74:
					item.icon = "/images/de-de.svg";
					break;
				case 68:
				case 69:
				case 70:
				case 71:
				case 72:
					item.icon = "/images/excel-icon 1.png";
					break;
				default:
					// A filetypeid of 0 is read as a special node, so the icon is chosen by
					// ccnodetypeid instead.
					if (filetypeid == 0)
					{ 
						// no filetypeid -> it's a specialnode?
						switch (item.ccnodetypeid)
						{
							case (int) ECCNodeType.Wastebasket:
								item.icon = "/images/trash 1.png";
								break;
							case (int) ECCNodeType.PDMRoot:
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

							// Node types not listed above get the same generic file image as a
							// nonzero filetypeid that is not mapped.
							default:
								item.icon = "/images/file_1.svg";
								break;
						}
					} else { 
						// Any nonzero filetypeid outside the mapped range, including negative ids
						// and ids above 74, gets the generic file image.
						item.icon = "/images/file_1.svg";
					};
					break;
			}

			// Nodes with the same parent as the wastebasket, the wastebasket itself included, get
			// a null display parent, so they show at the top level. Without a wastebasket the id
			// is null, so only nodes whose parentkey is already null match, and they stay null
			// either way.
			if (item.parentkey == wastebasketParentId)
			{
				item.parentkeyForDevExpress = null;
			}
			else
			{
				item.parentkeyForDevExpress = item.parentkey;
			}
		}

		Logger.Info($"OnFocusedRowChanged Projects Count: {project.Count.ToString()}");

		return project;
	}



	public async Task OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
	{
	}

	private void AddProject()
	{
		// The tab name is the localized AddProject text followed by the current date in long
		// format. The tab has type New and no project nodes.
		ProjectService.ProjectTabSubject.Next(new CommonProjectTab() { Name = $"{Localizer["AddProject"]} {DateTime.Now.ToLongDateString()}", Type = EProjectTabType.New });
	}

	private void ColumnChooserButton_Click()
	{
		// Acts on whichever grid the reference capture last stored; in card view the grid is not
		// rendered.
		_projectListReference.ShowColumnChooser();
	}

	private void ToggleProjectListView(bool isDetailsView)
	{
		// Called from a button EventCallback, so Blazor re-renders afterwards and
		// BuildLoadingPanelContent switches between grid and cards.
		IsDetailsViewProjectList = isDetailsView;
	}

	/// <summary>
	/// Gives each entry an icon by its 1-based position, with later checks overriding earlier ones.
	/// For example, entry 14 matches both 2 and 7 and ends with the en-US image, while entry 1
	/// keeps PersonPreview. It also hides the loading panel, so the caller's next render shows the
	/// list.
	/// </summary>
	private void ApplyFakeSettingsForTesting()
	{
		int counter = 0;

		foreach (ProjectListEntry projectListEntry in _projectList)
		{
			counter++;
			projectListEntry.icon = "/images/PersonPreview.png";

			if (counter % 2 == 0)
			{
				projectListEntry.icon = "/images/de-DE.svg";
			}

			if (counter % 7 == 0)
			{
				projectListEntry.icon = "/images/en-US.svg";
			}

			if (counter % 9 == 0)
			{
				projectListEntry.icon = "/images/Obvozo_Logo.png";
			}

			if (counter % 11 == 0)
			{
				projectListEntry.icon = "/images/en-GB.svg";
			}

			if (counter % 13 == 0)
			{
				projectListEntry.icon = "/images/SplashLogin.png";
			}


			if (counter % 17 == 0)
			{
				projectListEntry.icon = "/images/pdm_Logo_Quadrat.png";
			}



		}

		_bLoadingVisible = false;
	}

	/// <summary>
	/// The literal sequence numbers let Blazor match render frames between renders. Each position
	/// keeps its own fixed number, so a new frame needs a new unused number and the existing ones
	/// must not be renumbered.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ViewLayout>(0);
		builder.AddComponentParameter(1, "OffsetY", (double?)7.5);
		builder.AddComponentParameter(2, "ViewHeaderInline", true);
		builder.AddComponentParameter(3, "ViewHeadline", Localizer["AllProjects"].Value);
		builder.AddAttribute(4, "ViewActions", (RenderFragment)BuildViewActions);
		builder.AddAttribute(31, "ViewBody", (RenderFragment)BuildViewBody);
		builder.CloseComponent();
	}

	/// <summary>
	/// Renders four buttons: add project, column chooser, and the two view toggles. The toggles'
	/// data-active values come from IsDetailsViewProjectList and its negation, so exactly one
	/// toggle is marked active.
	/// </summary>
	private void BuildViewActions(RenderTreeBuilder builder)
	{
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "pdm-view-actions");

		builder.OpenComponent<DxButton>(7);
		builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, AddProject));
		builder.AddComponentParameter(9, "IconCssClass", "ph-thin ph-plus");
		builder.AddComponentParameter(10, "IconPosition", ButtonIconPosition.BeforeText);
		builder.AddComponentParameter(11, "RenderStyle", ButtonRenderStyle.Primary);
		builder.AddComponentParameter(12, "Text", Localizer["AddProject"].Value);
		builder.CloseComponent();
		builder.AddMarkupContent(13, "\r\n\r\n\t\t\t");

		builder.OpenComponent<DxButton>(14);
		builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ColumnChooserButton_Click));
		builder.AddComponentParameter(16, "CssClass", "pdm-filter-btn");
		builder.AddComponentParameter(17, "IconCssClass", "ph-thin ph-funnel");
		builder.AddComponentParameter(18, "RenderStyle", ButtonRenderStyle.Secondary);
		builder.CloseComponent();
		builder.AddMarkupContent(19, "\r\n\r\n\t\t\t");

		builder.OpenComponent<DxButton>(20);
		builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(true)));
		builder.AddComponentParameter(22, "CssClass", "pdm-icon-only-btn");
		builder.AddComponentParameter(23, "data-active", BoolExtension.ConvertToCssString(IsDetailsViewProjectList));
		builder.AddComponentParameter(24, "IconCssClass", "ph-thin ph-list-dashes");
		builder.CloseComponent();
		builder.AddMarkupContent(25, "\r\n\r\n\t\t\t");

		builder.OpenComponent<DxButton>(26);
		builder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(false)));
		builder.AddComponentParameter(28, "CssClass", "pdm-icon-only-btn");
		builder.AddComponentParameter(29, "data-active", BoolExtension.ConvertToCssString(!IsDetailsViewProjectList));
		builder.AddComponentParameter(30, "IconCssClass", "ph-thin ph-dots-nine");
		builder.CloseComponent();

		builder.CloseElement();
	}

	/// <summary>
	/// The panel blocks and shades its content while _bLoadingVisible is true. VisibleChanged
	/// writes any change made by the panel back into that field.
	/// </summary>
	private void BuildViewBody(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxLoadingPanel>(32);
		builder.AddComponentParameter(33, "ApplyBackgroundShading", true);
		builder.AddComponentParameter(34, "IndicatorAreaVisible", false);
		builder.AddComponentParameter(35, "IsContentBlocked", true);
		builder.AddComponentParameter(36, "Text", Localizer["ProjectsAreLoading"].Value);
		builder.AddComponentParameter(37, "Visible", _bLoadingVisible);
		builder.AddComponentParameter(38, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => _bLoadingVisible = value));
		builder.AddAttribute(39, "ChildContent", (RenderFragment)BuildLoadingPanelContent);
		builder.CloseComponent();
	}

	/// <summary>
	/// In grid mode the grid shows 10 rows per page and turns on virtual scrolling only above 10
	/// entries: 10 entries give false, 11 give true. The footer counts rows by displayname.
	/// </summary>
	private void BuildLoadingPanelContent(RenderTreeBuilder builder)
	{
		if (IsDetailsViewProjectList)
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
			builder.AddComponentParameter(51, "VirtualScrollingEnabled", _projectList.Count > 10);
			builder.AddAttribute(52, "EmptyDataAreaTemplate", (RenderFragment<GridEmptyDataAreaTemplateContext>)(row => emptyBuilder =>
			{
				// A fixed text shown when the grid has no rows; it does not go through the
				// localizer.
				emptyBuilder.AddMarkupContent(53, "\r\n\r\n\t\t\t\t\t\tEs konnten keine Projekte gefunden werden.\r\n\r\n\t\t\t\t\t");
			}));
			builder.AddAttribute(54, "Columns", (RenderFragment)BuildGridColumns);
			builder.AddAttribute(103, "TotalSummary", (RenderFragment)(summaryBuilder =>
			{
				summaryBuilder.OpenComponent<DxGridSummaryItem>(104);
				summaryBuilder.AddComponentParameter(105, "FieldName", "displayname");
				summaryBuilder.AddComponentParameter(106, "SummaryType", GridSummaryItemType.Count);
				summaryBuilder.CloseComponent();
			}));
			// Replaces the placeholder grid field so that ColumnChooserButton_Click reaches the
			// rendered grid.
			builder.AddComponentReferenceCapture(107, value => _projectListReference = (DxGrid)value);
			builder.CloseComponent();
		}
		else
		{
			builder.OpenElement(108, "div");
			builder.AddAttribute(109, "class", "pdm-project-card-view");

			// Each foreach iteration has its own item variable, so every card's click handler and
			// fragments refer to their own entry.
			foreach (ProjectListEntry item in _projectList)
			{
				builder.OpenComponent<Card>(110);
				builder.AddComponentParameter(111, "Click", EventCallback.Factory.Create(this, () => OnItemClickIcon(item)));
				builder.AddAttribute(112, "CardHeader", (RenderFragment)(headerBuilder =>
				{
					headerBuilder.OpenElement(113, "img");
					headerBuilder.AddAttribute(114, "class", "pdm-card-img");
					headerBuilder.AddAttribute(115, "src", item.icon);
					headerBuilder.CloseElement();
				}));
				builder.AddAttribute(116, "CardTitle", (RenderFragment)(titleBuilder =>
				{
					titleBuilder.AddContent(117, item.name);
				}));
				builder.AddAttribute(118, "CardSubtitle", (RenderFragment)(subtitleBuilder =>
				{
					subtitleBuilder.AddContent(119, item.created);
				}));
				builder.AddAttribute(120, "CardFooter", (RenderFragment)(footerBuilder =>
				{
					footerBuilder.AddContent(121, Localizer["LastOpenedAt"].Value);
					footerBuilder.AddContent(122, " ");
					footerBuilder.AddContent(123, item.lastedopened);
				}));
				builder.CloseComponent();
			}

			builder.CloseElement();
		}
	}

	/// <summary>
	/// Builds five columns: icon, name, created date, last opened, and actions. The icon and
	/// actions columns cannot be sorted and do not appear in the column chooser.
	/// </summary>
	private void BuildGridColumns(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxGridDataColumn>(55);
		builder.AddComponentParameter(56, "AllowSort", (bool?)false);
		builder.AddComponentParameter(57, "Caption", " ");
		builder.AddComponentParameter(58, "FieldName", "icon");
		builder.AddComponentParameter(59, "ShowInColumnChooser", false);
		builder.AddComponentParameter(60, "Width", "7.5rem");
		builder.AddAttribute(61, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
		{
			cellBuilder.OpenElement(62, "img");
			cellBuilder.AddAttribute(63, "alt", "Data Icon");
			cellBuilder.AddAttribute(64, "class", "pdm-grid-image");
			// The icon column's display text is used directly as the image path, so it shows
			// whatever path is stored in the entry's icon field.
			cellBuilder.AddAttribute(65, "src", context.DisplayText);
			cellBuilder.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(66, "\r\n\r\n\t\t\t\t\t\t");

		builder.OpenComponent<DxGridDataColumn>(67);
		builder.AddComponentParameter(68, "Caption", Localizer["Name"].Value);
		builder.AddComponentParameter(69, "FieldName", "displayname");
		// A width of 100% lets the name column take the space the fixed-width columns leave free.
		builder.AddComponentParameter(70, "Width", "100%");
		builder.CloseComponent();
		builder.AddMarkupContent(71, "\r\n\r\n\t\t\t\t\t\t");

		builder.OpenComponent<DxGridDataColumn>(72);
		builder.AddComponentParameter(73, "Caption", Localizer["DateCreated"].Value);
		// Dates are shown as day.month.year, for example 05.03.2024.
		builder.AddComponentParameter(74, "DisplayFormat", "dd.MM.yyyy");
		builder.AddComponentParameter(75, "FieldName", "created");
		builder.AddComponentParameter(76, "Width", "8rem");
		builder.CloseComponent();
		builder.AddMarkupContent(77, "\r\n\r\n\t\t\t\t\t\t");

		builder.OpenComponent<DxGridDataColumn>(78);
		builder.AddComponentParameter(79, "Caption", Localizer["LastOpenedAt"].Value);
		builder.AddComponentParameter(80, "FieldName", "lastedopened");
		builder.AddComponentParameter(81, "Width", "11rem");
		builder.AddAttribute(82, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
		{
			cellBuilder.OpenElement(83, "div");
			cellBuilder.AddAttribute(84, "class", "pdm-last-opened-column");
			cellBuilder.AddContent(85, context.DisplayText);
			cellBuilder.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(86, "\r\n\r\n\t\t\t\t\t\t");

		builder.OpenComponent<DxGridDataColumn>(87);
		builder.AddComponentParameter(88, "AllowSort", (bool?)false);
		builder.AddComponentParameter(89, "Caption", " ");
		builder.AddComponentParameter(90, "FieldName", "Actions");
		builder.AddComponentParameter(91, "ShowInColumnChooser", false);
		builder.AddComponentParameter(92, "Width", "5rem");
		// Both icons in the actions cell are wired to OnBookmarkClick.
		builder.AddAttribute(93, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
		{
			cellBuilder.OpenElement(94, "div");
			cellBuilder.AddAttribute(95, "class", "pdm-grid-actions");
			cellBuilder.OpenElement(96, "i");
			cellBuilder.AddAttribute(97, "class", "ph-thin ph-bookmark-simple");
			cellBuilder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBookmarkClick));
			cellBuilder.CloseElement();
			cellBuilder.AddMarkupContent(99, "\r\n\r\n\t\t\t\t\t\t\t\t\t");
			cellBuilder.OpenElement(100, "i");
			cellBuilder.AddAttribute(101, "class", "ph-thin ph-dots-three");
			cellBuilder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBookmarkClick));
			cellBuilder.CloseElement();
			cellBuilder.CloseElement();
		}));
		builder.CloseComponent();
	}
}

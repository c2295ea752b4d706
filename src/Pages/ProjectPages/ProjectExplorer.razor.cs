/*
 * Renders a Blazor project explorer page for one project tab by building the render tree in code.
 * The sub-navigation shows a folder tree, and the file area switches between an icon grid and a
 * DevExpress tree list. All data comes from the ProjectNodes list of the Tab parameter, which must
 * be a ProjectTab because every reader casts it. Clicking a file in either view maps its
 * filetypeid to a viewer window through GetFileViewerWindowType and pushes that window to
 * ProjectService.ProjectFileSubject. When no viewer matches, only the details view raises an error
 * alert through AlertService. View mode, search text and the loading flag live in component fields
 * that rendering reads and event callbacks change, and each such callback leads Blazor to render
 * the component again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DevExpress.Blazor;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Projects;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Services;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;

namespace DorlaBex.Pages.ProjectPages;

public class ProjectExplorer : ComponentBase
{
	#region Injections

	[Inject]
	public ProjectService ProjectService { get; set; }

	[Inject]
	public IAlertService AlertService { get; set; }

	[Inject]
	IStringLocalizer<Dalrevo.Resource> Localizer { get; set; }
	#endregion

	#region Parameters

	/// <summary>
	/// Must be a ProjectTab at runtime. ConvertToProjectTabData, ConvertToFolderProjectTabData and
	/// both click handlers cast it directly, and any other Tab subtype would throw
	/// InvalidCastException.
	/// </summary>
	[Parameter]
	public required Tab<EProjectTabType> Tab { get; set; }
	#endregion

	#region Fields

	/// <summary>
	/// The Edit and Copy menu actions set _selectedEntry and _backupSelectedEntry together. The
	/// backup is a new Project that carries only the nodeid of the chosen entry.
	/// </summary>
	Project _selectedEntry;
	Project _backupSelectedEntry;
	readonly List<SubNavigationItem> _explorerSubNavigationItems = new();
	/// <summary>
	/// Drives the Visible parameter of the loading panel. The panel can write it back through
	/// VisibleChanged, and ConvertToFolderProjectTabData sets it to false each time the folder list
	/// is built.
	/// </summary>
	bool _bTreeLoadingVisible;
	/// <summary>
	/// When true, the unsupported-type alert also shows the filetype id and name, and the details
	/// list gains the key and node type columns.
	/// </summary>
	bool _bIfDefDebug;
	/// <summary>
	/// Chooses the body: true renders the DxTreeList details view, false renders the icon grid. The
	/// toolbar view buttons set it.
	/// </summary>
	bool IsDetailsViewProjectExplorer { get; set; }
	/// <summary>
	/// Bound to the search box on each keystroke. The search button is enabled only while this text
	/// is non-empty.
	/// </summary>
	string SearchStringText { get; set; }
	#endregion

	#region Methods

	/// <summary>
	/// Casts the tab and returns its ProjectNodes unfiltered. Both file views render from this
	/// list.
	/// </summary>
	static List<Project> ConvertToProjectTabData(Tab<EProjectTabType> tab) => ((ProjectTab)tab).ProjectNodes;
	/// <summary>
	/// Handles a row click in the details tree list. It reads ccnodetypeid from the clicked row by
	/// field name and unboxes it as int, so that column must hold an int. Node types from
	/// Wastebasket through CreateNewFilesHolder, inclusive, are only written to the console. Every
	/// other row is treated as a file, which is either opened or rejected with an alert.
	/// </summary>
	void OnRowClickDetails(TreeListRowClickEventArgs args)
	{
		var ccnodetypeid = (int)args.TreeList.GetRowValue(args.VisibleIndex, "ccnodetypeid");
		switch (ccnodetypeid)
		{
			// The range test depends on the numeric order of ECCNodeType. Any member whose value
			// lies between these two would also be skipped here.
			case var expression when ccnodetypeid >= (int) ECCNodeType.Wastebasket && ccnodetypeid <= (int) ECCNodeType.CreateNewFilesHolder :
				Console.WriteLine(ccnodetypeid);
				return;
			default:
				break;
		}

		var item = (Project)args.TreeList.GetDataItem(args.VisibleIndex);

		// Passes the tab's IdString, which GetFileViewerWindowType stores on the window it
		// creates.
		IFileViewerWindow fileViewerView = GetFileViewerWindowType(item, ((ProjectTab)Tab).IdString);
		if (fileViewerView != null)
		{
			ProjectService.ProjectFileSubject.Next(fileViewerView);
		}
		else
		{
			string firstPartOfAlertMessage = "";
			// With typestring "abc", the first format argument becomes ".abc". The second argument
			// is empty unless _bIfDefDebug adds the filetype id and name in parentheses.
			if(_bIfDefDebug)
				firstPartOfAlertMessage = string.Format(Localizer["Alert_FileTypeNotSupported"], "." + item.typestring, $" (FiletypeID:{item.filetypeid} - FileTypeName:{item.filetypename})");
			else
				firstPartOfAlertMessage = string.Format(Localizer["Alert_FileTypeNotSupported"], "." + item.typestring, "");

			// The alert is published as an error with a Timeout of 12000. StateHasChanged then
			// requests a re-render of this component.
			AlertService.AlertSubject.Next(new Alert() { Message = firstPartOfAlertMessage, Type = EAlertType.Error, Timeout = 12000 });
			StateHasChanged();
		}
	}

	/// <summary>
	/// Maps filetypeid to a viewer window: 23 to 28 give the doc viewer, 69 to 72 the xls viewer,
	/// 51 the pdf viewer and 52 the png viewer. For example, 25 fails the literal 28 but matches
	/// &gt; 22 and &lt; 29, so it opens as doc. An id of 73 falls to default and returns null,
	/// which both callers treat as unsupported.
	/// </summary>
	static IFileViewerWindow GetFileViewerWindowType(Project? item, string projectIdString)
	{
		IFileViewerWindow fileViewerView = null;
		switch (item.filetypeid)
		{
			case 28 or > 22 and < 29:
				fileViewerView = new FileViewerWindowDoc() { TestCommentDoc = "TestcommentDoc" };
				fileViewerView.DataFileExt = "doc";
				break;
			case 70 or > 67 and < 73:
				fileViewerView = new FileViewerWindowXls() { TestCommentXls = "TestcommentXls" };
				fileViewerView.DataFileExt = "xls";
				break;
			case 51:
				fileViewerView = new FileViewerWindowPdf() { TestCommentPdf = "TestcommentPDF PDF PDF" };
				fileViewerView.DataFileExt = "pdf";
				break;
			case 52:
				fileViewerView = new FileViewerWindowPng() { TestCommentPng = "TestcommentPng Peng peng" };
				fileViewerView.DataFileExt = "png";
				break;
			default:
				return fileViewerView;
		}

		// DataFileExt above holds the viewer family, such as "doc". DataFileExtPrecise keeps the
		// node's own typestring, so the exact extension of the file is not lost.
		fileViewerView.DataFileNameWithoutExt = item.nodename;
		fileViewerView.DataFileExtPrecise = item.typestring;
		fileViewerView.IdString = projectIdString;
		fileViewerView.NodeId = item.nodeid;
		fileViewerView.HeaderCssClass = "";
		return fileViewerView;
	}

	/// <summary>
	/// Builds the five row actions for one entry. Each lambda captures that entry, so a menu always
	/// acts on the row it was built for. Edit and Copy set the same selection state and re-render,
	/// while Delete only re-renders.
	/// </summary>
	List<MenuItem> GenerateMenuItems(Project entry) => new(5)
	{
		new MenuItem
		{
			Icon = "ph-thin ph-pen", OnClick = () =>
			{
				_selectedEntry = entry;
				_backupSelectedEntry = new() { nodeid = entry.nodeid };
				StateHasChanged();
			}, Title = "Edit"
		},
		new MenuItem
		{
			Icon = "ph-thin ph-copy", OnClick = ()=>
			{
				_selectedEntry = entry;
				_backupSelectedEntry = new() { nodeid = entry.nodeid };
				StateHasChanged();
			}, Title = "Copy"
		},
		new MenuItem
		{
			Icon = "ph-thin ph-arrows-out-cardinal", OnClick = () => {}, Title = "Reorder"
		},
		new MenuItem
		{
			Icon = "ph-thin ph-share-fat", OnClick = () => { }, Title = "Share"
		},
		new MenuItem
		{
			Icon = "ph-thin ph-trash", OnClick = StateHasChanged, Title = "Delete"
		},
	};

	/// <summary>
	/// Click handler for the icon view. It resolves a viewer the same way as the details view, but
	/// a file type without a viewer is ignored here and raises no alert.
	/// </summary>
	void OnItemClick(Project item)
	{
		IFileViewerWindow fileViewerView = GetFileViewerWindowType(item, ((ProjectTab)Tab).IdString);
		if (fileViewerView != null)
		{
			ProjectService.ProjectFileSubject.Next(fileViewerView);
		}
	}

	void AddProject()
	{
	}

	public void OnSearchProjectClick()
	{	
	}

	/// <summary>
	/// Copies into the folder list only nodes whose ccnodetypeid is PDMRoot or COOLRoot, and drops
	/// all other nodes. The copy keeps singlekey and parentkeyForDevExpress so the tree can rebuild
	/// the hierarchy. Its menu items are bound to the copy, not to the source node.
	/// </summary>
	private void CopyFolderNodeToFolderNodeList(Project project, List<Project> projectFolderNodesList)
	{
		Project viewItem = new Project();
		viewItem.MenuItems = new List<MenuItem>();
		viewItem.MenuItems = GenerateMenuItems(viewItem);
		if (!(project.ccnodetypeid == (int) ECCNodeType.PDMRoot || project.ccnodetypeid == (int) ECCNodeType.COOLRoot))
			return;

		viewItem.ccnodetypeid = project.ccnodetypeid;
		viewItem.singlekey = project.singlekey;
		viewItem.parentkeyForDevExpress = project.parentkeyForDevExpress;
		viewItem.nodename = project.nodename;
		// For icon "a.svg" and name "Docs", this yields <img src='a.svg'></img> Docs.
		viewItem.longnodenameHTML = "<img src='" + project.icon + "'></img> " + project.nodename;

		projectFolderNodesList.Add(viewItem);

	}

	/// <summary>
	/// Creates a new list on each call, so RenderFolderTree builds it twice per render: once for
	/// the chip count and once for the tree data. Each call also clears _bTreeLoadingVisible as a
	/// side effect of rendering.
	/// </summary>
	private List<Project>ConvertToFolderProjectTabData(Tab<EProjectTabType> tab)
	{
		var projectTab = (ProjectTab)tab;
		var result = new List<Project>();
		foreach (var project in projectTab.ProjectNodes)
		{
			CopyFolderNodeToFolderNodeList(project, result);
		}
		_bTreeLoadingVisible = false;
		return result;
	}

	void ToggleProjectExplorerView(bool isDetailsView)
		=> IsDetailsViewProjectExplorer = isDetailsView;
	#endregion

	#region Rendering

	/// <summary>
	/// Sequence numbers are fixed literals, one per source position, which Blazor's diffing uses to
	/// match frames between renders. Computing them, or reusing one number for a different
	/// position, would break that matching. FileViewerWindowsView is rendered as a sibling after
	/// the page layout.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageLayout>(0);
		builder.AddAttribute(1, "SubNavigation", new RenderFragment(RenderSubNavigation));
		builder.AddAttribute(29, "View", new RenderFragment(RenderView));
		builder.CloseComponent();
		builder.AddMarkupContent(197, "\n");
		builder.OpenComponent<FileViewerWindowsView>(198);
		builder.CloseComponent();
	}

	/// <summary>
	/// Places the folder tree in the footer of the sub-navigation, below the entries in
	/// _explorerSubNavigationItems.
	/// </summary>
	void RenderSubNavigation(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SubNavigationLayout>(2);
		builder.AddComponentParameter(3, "Items", _explorerSubNavigationItems);
		builder.AddAttribute(4, "FooterContent", new RenderFragment(RenderFolderTree));
		builder.CloseComponent();
	}

	void RenderFolderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "pdm-folder-tree-list-header");
		builder.AddMarkupContent(7, "<div class=\"pdm-folder-tree-list-title\">Dateien</div>\n");
		builder.OpenComponent<Chip>(8);
		builder.AddComponentParameter(9, "Color", EColor.Secondary);
		// The chip counts only root-type folder nodes, because it uses the filtered folder list
		// rather than ProjectNodes.
		builder.AddAttribute(10, "ChipBody", new RenderFragment(chipBuilder => chipBuilder.AddContent(11, ConvertToFolderProjectTabData(Tab).Count)));
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(12, "\n");

		builder.OpenComponent<DxTreeView>(13);
		builder.AddComponentParameter(14, "AnimationType", LayoutAnimationType.Slide);
		builder.AddComponentParameter(15, "CssClass", "pdm-folder-tree-list");
		builder.AddComponentParameter(16, "Data", ConvertToFolderProjectTabData(Tab));
		builder.AddComponentParameter(17, "ShowExpandButtons", true);
		// Names the Project properties that DxTreeView reads to nest nodes. A node's
		// parentkeyForDevExpress is matched against another node's singlekey.
		builder.AddAttribute(18, "DataMappings", new RenderFragment(mappingBuilder =>
		{
			mappingBuilder.OpenComponent<DxTreeViewDataMapping>(19);
			mappingBuilder.AddComponentParameter(20, "key", "singlekey");
			mappingBuilder.AddComponentParameter(21, "ParentKey", "parentkeyForDevExpress");
			mappingBuilder.CloseComponent();
		}));
		// Each node renders a caret, an opened and a closed folder image, and the node name.
		// nodeInfo.DataItem must be a Project for the cast to succeed.
		builder.AddAttribute(22, "NodeTemplate", new RenderFragment<ITreeViewNodeInfo>(nodeInfo => nodeBuilder =>
		{
			var project = (Project)nodeInfo.DataItem;
			nodeBuilder.OpenElement(23, "div");
			nodeBuilder.AddAttribute(24, "class", "pdm-folder-tree-list-item");
			nodeBuilder.AddMarkupContent(25, "<div class=\"pdm-folder-tree-list-actions\"><i class=\"ph-thin ph-caret-right pdm-folder-caret\"></i>\n<img class=\"pdm-folder-icon pdm-folder-opened\" src=\"assets/icons/folder-opened.svg\">\n<img class=\"pdm-folder-icon pdm-folder-closed\" src=\"assets/icons/folder-closed.svg\"></div>\n");
			nodeBuilder.OpenElement(26, "div");
			nodeBuilder.AddAttribute(27, "class", "pdm-folder-tree-list-item-title");
			nodeBuilder.AddContent(28, project.nodename);
			nodeBuilder.CloseElement();
			nodeBuilder.CloseElement();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Wraps the toolbar and the file area in ViewLayout with the header inline and a vertical
	/// offset of 7.5.
	/// </summary>
	void RenderView(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ViewLayout>(30);
		builder.AddComponentParameter(31, "OffsetY", 7.5);
		builder.AddComponentParameter(32, "ViewHeaderInline", true);
		builder.AddAttribute(33, "ViewActions", new RenderFragment(RenderViewActions));
		builder.AddAttribute(90, "ViewBody", new RenderFragment(RenderViewBody));
		builder.CloseComponent();
	}

	void RenderViewActions(RenderTreeBuilder builder)
	{
		builder.OpenElement(34, "div");
		builder.AddAttribute(35, "class", "pdm-view-header-action-group");

		builder.OpenElement(36, "div");
		builder.AddAttribute(37, "class", "pdm-page-header-start");

		// Text, TextChanged and TextExpression are set by hand, the same three parameters that
		// @bind-Text would produce. BindValueMode.OnInput updates SearchStringText on each
		// keystroke, which re-renders the toolbar and re-evaluates the search button's Enabled
		// state.
		Expression<Func<string>> searchTextExpression = () => SearchStringText;
		builder.OpenComponent<DxTextBox>(38);
		builder.AddComponentParameter(39, "BindValueMode", BindValueMode.OnInput);
		builder.AddComponentParameter(40, "CssClass", "pdm-search-field-dark");
		builder.AddComponentParameter(41, "NullText", Localizer["SearchInFolder"].Value);
		builder.AddComponentParameter(42, "Text", SearchStringText);
		builder.AddComponentParameter(43, "TextChanged", EventCallback.Factory.Create<string>(this, value => SearchStringText = value));
		builder.AddComponentParameter(44, "TextExpression", searchTextExpression);
		builder.AddAttribute(45, "Buttons", new RenderFragment(buttonBuilder =>
		{
			buttonBuilder.OpenComponent<DxEditorButton>(46);
			buttonBuilder.AddComponentParameter(47, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnSearchProjectClick));
			buttonBuilder.AddComponentParameter(48, "CssClass", "pdm-search-btn");
			buttonBuilder.AddComponentParameter(49, "Enabled", !string.IsNullOrEmpty(SearchStringText));
			buttonBuilder.AddComponentParameter(50, "IconCssClass", "ph-thin ph-magnifying-glass");
			buttonBuilder.AddComponentParameter(51, "Tooltip", Localizer["SearchProjects"].Value);
			buttonBuilder.CloseComponent();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(52, "\n");

		builder.OpenComponent<DxButton>(53);
		builder.AddComponentParameter(54, "CssClass", "pdm-filter-btn");
		builder.AddComponentParameter(55, "IconCssClass", "ph-thin ph-funnel pdm-filter-btn-icon");
		builder.AddComponentParameter(56, "RenderStyle", ButtonRenderStyle.Secondary);
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(57, "\n");

		builder.OpenElement(58, "div");
		builder.AddAttribute(59, "class", "pdm-view-actions");

		builder.OpenComponent<DxButton>(60);
		// The create and upload buttons both call AddProject.
		builder.AddComponentParameter(61, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, AddProject));
		builder.AddComponentParameter(62, "IconCssClass", "ph-thin ph-plus");
		builder.AddComponentParameter(63, "IconPosition", ButtonIconPosition.BeforeText);
		builder.AddComponentParameter(64, "RenderStyle", ButtonRenderStyle.Primary);
		builder.AddComponentParameter(65, "Text", Localizer["CreateFile"].Value);
		builder.CloseComponent();
		builder.AddMarkupContent(66, "\n");

		builder.OpenComponent<DxButton>(67);
		builder.AddComponentParameter(68, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, AddProject));
		builder.AddComponentParameter(69, "IconCssClass", "ph-thin ph-upload-simple");
		builder.AddComponentParameter(70, "IconPosition", ButtonIconPosition.BeforeText);
		builder.AddComponentParameter(71, "RenderStyle", ButtonRenderStyle.Secondary);
		builder.AddComponentParameter(72, "Text", Localizer["UploadFiles"].Value);
		builder.CloseComponent();
		builder.AddMarkupContent(73, "\n");

		builder.OpenComponent<DxButton>(74);
		// The grid button turns the details view off. This button and the list button receive
		// opposite flags for data-active, so their active markers stay in step with
		// IsDetailsViewProjectExplorer.
		builder.AddComponentParameter(75, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectExplorerView(false)));
		builder.AddComponentParameter(76, "CssClass", "pdm-icon-only-btn");
		builder.AddComponentParameter(77, "data-active", BoolExtension.ConvertToCssString(!IsDetailsViewProjectExplorer));
		builder.AddComponentParameter(78, "IconCssClass", "ph-thin ph-dots-nine");
		builder.CloseComponent();
		builder.AddMarkupContent(79, "\n");

		builder.OpenComponent<DxButton>(80);
		builder.AddComponentParameter(81, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectExplorerView(true)));
		builder.AddComponentParameter(82, "CssClass", "pdm-icon-only-btn");
		builder.AddComponentParameter(83, "data-active", BoolExtension.ConvertToCssString(IsDetailsViewProjectExplorer));
		builder.AddComponentParameter(84, "IconCssClass", "ph-thin ph-list-dashes");
		builder.CloseComponent();
		builder.AddMarkupContent(85, "\n");

		builder.OpenComponent<DxButton>(86);
		// The tree-structure button sets the same details mode as the list button and has no
		// data-active attribute.
		builder.AddComponentParameter(87, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectExplorerView(true)));
		builder.AddComponentParameter(88, "CssClass", "pdm-icon-only-btn");
		builder.AddComponentParameter(89, "IconCssClass", "ph-thin ph-tree-structure");
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// The loading panel shades and blocks its content while _bTreeLoadingVisible is true.
	/// VisibleChanged writes the panel's own changes back to the field.
	/// </summary>
	void RenderViewBody(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxLoadingPanel>(91);
		builder.AddComponentParameter(92, "ApplyBackgroundShading", true);
		builder.AddComponentParameter(93, "IndicatorAreaVisible", false);
		builder.AddComponentParameter(94, "IsContentBlocked", true);
		builder.AddComponentParameter(95, "Text", Localizer["ProjectIsLoading"].Value);
		builder.AddComponentParameter(96, "Visible", _bTreeLoadingVisible);
		builder.AddComponentParameter(97, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => _bTreeLoadingVisible = value));
		builder.AddAttribute(98, "ChildContent", new RenderFragment(RenderProjectContent));
		builder.CloseComponent();
	}

	void RenderProjectContent(RenderTreeBuilder builder)
	{
		if (IsDetailsViewProjectExplorer)
		{
			// Rows nest by singlekey and parentkeyForDevExpress, the same keys the folder tree
			// uses. ShowAllRows renders every row instead of paging, and the select-all checkbox
			// covers all pages.
			builder.OpenComponent<DxTreeList>(99);
			builder.AddComponentParameter(100, "CssClass", "pdm-grid w-100");
			builder.AddComponentParameter(101, "Data", ConvertToProjectTabData(Tab));
			builder.AddComponentParameter(102, "KeyFieldName", "singlekey");
			builder.AddComponentParameter(103, "ParentKeyFieldName", "parentkeyForDevExpress");
			builder.AddComponentParameter(104, "RowClick", EventCallback.Factory.Create<TreeListRowClickEventArgs>(this, OnRowClickDetails));
			builder.AddComponentParameter(105, "SelectAllCheckboxMode", TreeListSelectAllCheckboxMode.AllPages);
			builder.AddComponentParameter(106, "SelectionMode", TreeListSelectionMode.Multiple);
			builder.AddComponentParameter(107, "ShowAllRows", true);
			builder.AddAttribute(108, "Columns", new RenderFragment(RenderDetailsColumns));
			// Shared cell template: for the icon column, the display text becomes the src of a 24
			// by 24 image. Every other column shows its display text as plain content.
			builder.AddAttribute(182, "DataColumnCellDisplayTemplate", new RenderFragment<TreeListDataColumnCellDisplayTemplateContext>(context => cellBuilder =>
			{
				if (context.DataColumn.FieldName == "icon")
				{
					cellBuilder.OpenElement(183, "div");
					cellBuilder.AddAttribute(184, "class", "pdm-project-grid-icon");
					cellBuilder.OpenElement(185, "img");
					cellBuilder.AddAttribute(186, "alt", "Data Icon");
					cellBuilder.AddAttribute(187, "height", "24");
					cellBuilder.AddAttribute(188, "src", context.DisplayText);
					cellBuilder.AddAttribute(189, "width", "24");
					cellBuilder.CloseElement();
					cellBuilder.CloseElement();
				}
				else
				{
					cellBuilder.AddContent(190, context.DisplayText);
				}
			}));
			builder.CloseComponent();
		}
		else
		{
			builder.OpenElement(191, "div");
			builder.AddAttribute(192, "class", "pdm-project-icon-view");
			// Each foreach iteration gets its own item variable, so every IconListItem click opens
			// the node it shows. The items repeat sequence number 193 and carry no key, so Blazor
			// matches them by position between renders.
			foreach (var item in ConvertToProjectTabData(Tab))
			{
				builder.OpenComponent<IconListItem>(193);
				builder.AddComponentParameter(194, "Click", EventCallback.Factory.Create(this, () => OnItemClick(item)));
				builder.AddComponentParameter(195, "IconImageSrc", item.icon);
				builder.AddComponentParameter(196, "IconName", item.nodename);
				builder.CloseComponent();
			}
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Columns appear in this order: icon, name, the debug-only columns, change date, last changed
	/// by, version, and the row action menu.
	/// </summary>
	void RenderDetailsColumns(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxTreeListDataColumn>(109);
		builder.AddComponentParameter(110, "AllowSort", false);
		builder.AddComponentParameter(111, "Caption", " ");
		builder.AddComponentParameter(112, "FieldName", "icon");
		builder.AddComponentParameter(113, "Width", "8rem");
		builder.CloseComponent();
		builder.AddMarkupContent(114, "\n");

		builder.OpenComponent<DxTreeListDataColumn>(115);
		builder.AddComponentParameter(116, "Caption", Localizer["Name"].Value);
		builder.AddComponentParameter(117, "FieldName", "nodename");
		builder.AddComponentParameter(118, "Width", "100%");
		builder.CloseComponent();

		// These five columns show raw keys, node type id and name, and file role, and appear only
		// when _bIfDefDebug is true.
		if (_bIfDefDebug)
		{
			builder.OpenComponent<DxTreeListDataColumn>(119);
			builder.AddComponentParameter(120, "Caption", "singlekey");
			builder.AddComponentParameter(121, "FieldName", "singlekey");
			builder.AddComponentParameter(122, "Width", "10rem");
			builder.CloseComponent();

			builder.OpenComponent<DxTreeListDataColumn>(123);
			builder.AddComponentParameter(124, "Caption", "parentkeyForDevExpress");
			builder.AddComponentParameter(125, "FieldName", "parentkeyForDevExpress");
			builder.AddComponentParameter(126, "Width", "10rem");
			builder.CloseComponent();

			builder.OpenComponent<DxTreeListDataColumn>(127);
			builder.AddComponentParameter(128, "AllowSort", true);
			builder.AddComponentParameter(129, "Caption", "Node Type ID");
			builder.AddComponentParameter(130, "FieldName", "ccnodetypeid");
			builder.AddComponentParameter(131, "Width", "5rem");
			builder.CloseComponent();

			builder.OpenComponent<DxTreeListDataColumn>(132);
			builder.AddComponentParameter(133, "AllowSort", true);
			builder.AddComponentParameter(134, "Caption", "Node Type");
			builder.AddComponentParameter(135, "FieldName", "ccnodetypename");
			builder.AddComponentParameter(136, "Width", "6rem");
			builder.CloseComponent();

			builder.OpenComponent<DxTreeListDataColumn>(137);
			builder.AddComponentParameter(138, "AllowSort", false);
			builder.AddComponentParameter(139, "Caption", " ");
			builder.AddComponentParameter(140, "FieldName", "filerolename");
			builder.AddComponentParameter(141, "Width", "7rem");
			builder.CloseComponent();
		}

		builder.OpenComponent<DxTreeListDataColumn>(142);
		builder.AddComponentParameter(143, "AllowSort", true);
		builder.AddComponentParameter(144, "Caption", Localizer["ChangeDate"].Value);
		builder.AddComponentParameter(145, "Width", "8rem");
		builder.AddAttribute(146, "CellDisplayTemplate", new RenderFragment<TreeListDataColumnCellDisplayTemplateContext>(context => cellBuilder =>
			cellBuilder.AddContent(147, DateTime.Now.ToString("dd.MM.yyyy"))));
		builder.CloseComponent();
		builder.AddMarkupContent(148, "\n");

		builder.OpenComponent<DxTreeListDataColumn>(149);
		builder.AddComponentParameter(150, "AllowSort", true);
		builder.AddComponentParameter(151, "Caption", Localizer["LastChangedBy"].Value);
		builder.AddComponentParameter(152, "Width", "12rem");
		// Renders an empty cell when DataService.User is null. Otherwise the avatar shows the
		// first two characters of the username in upper case, so "xyuser" becomes "XY", followed
		// by the full username.
		builder.AddAttribute(153, "CellDisplayTemplate", new RenderFragment<TreeListDataColumnCellDisplayTemplateContext>(context => cellBuilder =>
		{
			if (DataService.User == null)
				return;

			cellBuilder.OpenElement(154, "div");
			cellBuilder.AddAttribute(155, "class", "pdm-user");
			cellBuilder.OpenElement(156, "div");
			cellBuilder.AddAttribute(157, "class", "pdm-user-avatar");
			cellBuilder.AddContent(158, DataService.User.Username.Substring(0, 2).ToUpper());
			cellBuilder.CloseElement();
			cellBuilder.AddMarkupContent(159, "\n");
			cellBuilder.OpenElement(160, "div");
			cellBuilder.AddAttribute(161, "class", "pdm-user-info");
			cellBuilder.OpenElement(162, "div");
			cellBuilder.AddAttribute(163, "class", "pdm-user-name");
			cellBuilder.AddContent(164, DataService.User.Username);
			cellBuilder.CloseElement();
			cellBuilder.CloseElement();
			cellBuilder.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(165, "\n");

		builder.OpenComponent<DxTreeListDataColumn>(166);
		builder.AddComponentParameter(167, "AllowSort", true);
		builder.AddComponentParameter(168, "Caption", Localizer["Version"].Value);
		builder.AddComponentParameter(169, "FieldName", "filerelease");
		builder.AddComponentParameter(170, "Width", "5rem");
		builder.CloseComponent();
		builder.AddMarkupContent(171, "\n");

		builder.OpenComponent<DxTreeListDataColumn>(172);
		builder.AddComponentParameter(173, "AllowSort", false);
		builder.AddComponentParameter(174, "Caption", " ");
		builder.AddComponentParameter(175, "ShowInColumnChooser", false);
		builder.AddComponentParameter(176, "Width", "5rem");
		// Casts each row to Project and builds a fresh menu through GenerateMenuItems on every
		// cell render. The actions therefore always target that row's entry.
		builder.AddAttribute(177, "CellDisplayTemplate", new RenderFragment<TreeListDataColumnCellDisplayTemplateContext>(cell => cellBuilder =>
		{
			cellBuilder.OpenElement(178, "div");
			cellBuilder.AddAttribute(179, "class", "pdm-grid-actions");
			var project = (Project)cell.DataItem;
			cellBuilder.OpenComponent<MenuToggler>(180);
			cellBuilder.AddComponentParameter(181, "MenuItems", GenerateMenuItems(project));
			cellBuilder.CloseComponent();
			cellBuilder.CloseElement();
		}));
		builder.CloseComponent();
	}
	#endregion
}

/*
 * Shows the user's projects as a grid or as cards and opens a clicked project as a tab. On
 * startup, OnSelectionChanged loads one of three project lists into Data; a search loads search
 * results the same way. BuildRenderTree then draws that list inside a loading panel that
 * _bLoadingVisible controls. A click on a card calls OnItemClickIcon, which fetches the project's
 * node tree through ReadProjectNodes, assigns an icon to each node and appends a ProjectTab to
 * ProjectTabs. Grid row clicks are passed to the parent through the RowClick callback.
 */
using DevExpress.Blazor;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Services;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Newtonsoft.Json;
using DorlaBex.Dalrevo;


namespace DorlaBex.Shared.Components.Projects
{
	/// <summary>
	/// Builds its markup in code through BuildRenderTree, so all state changes below reach the
	/// screen only on the next render.
	/// </summary>
	public class ProjectOverviewGrid : ComponentBase
	{
		/// <summary>
		/// Supplies the localized page titles, column captions, tab names and loading text used
		/// below.
		/// </summary>
		[Inject]
		private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

		/// <summary>
		/// LoggedIn reads the current user from this service.
		/// </summary>
		[Inject]
		public IAccountService AccountService { get; set; }
		public bool ShowTable = false;
		/// <summary>
		/// Bound two-way to the loading panel's Visible parameter, so the panel can also reset it
		/// through VisibleChanged.
		/// </summary>
		private bool _bLoadingVisible;

		/// <summary>
		/// Every item here is set inactive when a search runs, so no navigation entry looks
		/// selected while results are shown.
		/// </summary>
		private readonly List<SubNavigationItem> _overviewSubNavigationItems = new List<SubNavigationItem>();
		private Microsoft.AspNetCore.Components.ElementReference TabListREF;

		private List<string> SearchStringList;
		/// <summary>
		/// Filled by the reference capture in BuildRenderTree only while the grid view is rendered;
		/// ColumnChooserButton_Click needs it set.
		/// </summary>
		private DevExpress.Blazor.DxGrid ProjectListREF;

		[Parameter]
		public bool IsLoading { get; set; }

		[Parameter]
		public string OffsetY { get; set; }

		/// <summary>
		/// Although a parameter, this list is replaced by every load and search, and whatever it
		/// holds is what the grid or the cards show.
		/// </summary>
		[Parameter]
		public List<ProjectListEntry> Data { get; set; }

		/// <summary>
		/// Raised unchanged for each grid row click, through OnRowClick.
		/// </summary>
		[Parameter]
		public EventCallback<GridRowClickEventArgs> RowClick { get; set; }

		[Parameter]
		public EventCallback<ProjectListEntry> ItemClick { get; set; }

		private List<(string Key, string Text)> CustomerFilter { get; set; }

		/// <summary>
		/// Shows the loading panel and hides the table before the first load, which
		/// OnSelectionChanged reverses once data arrives.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{

			_bLoadingVisible = true;
			ShowTable = false;

			// Overwrites any DefaultOption passed in by the parent, so the first list is always
			// the last opened projects.
			DefaultOption = "last_opened";
			await OnSelectionChanged(DefaultOption);

			await base.OnInitializedAsync();
		}


		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			await base.OnAfterRenderAsync(firstRender);
		}

		protected override async Task OnParametersSetAsync()
		{
						await base.OnParametersSetAsync();
		}

		/// <summary>
		/// Holds the id of the list shown first; OnInitializedAsync sets it before using it.
		/// </summary>
		[Parameter]
		public string DefaultOption { get; set; }

		private DevExpress.Blazor.DxTextBox SearchTextBoxRef { get; set; }

		private DevExpress.Blazor.DxTabs TabsRef { get; set; }

		private string CurPageTitle { get; set; }

		private DevExpress.Blazor.ITreeList NavigationTreeListREF { get; set; }

		private string ActiveNavigationId { get; set; }

		/// <summary>
		/// Index into ProjectTabs; AddProject and OnItemClickIcon move it to the tab they add or
		/// find.
		/// </summary>
		private int ActiveTabIndex { get; set; }
		private List<CommonProjectTab> ProjectTabs { get; set; }

		private IReadOnlyList<object> SelectedDataItems { get; set; }
		/// <summary>
		/// Chooses the grid (true) or the card layout (false) in BuildRenderTree; it starts false,
		/// so cards are shown first.
		/// </summary>
		private bool IsDetailsViewProjectList { get; set; }
		private bool IsDetailsViewProjectExplorer { get; set; }

		private string SearchStringValue { get; set; }

		/// <summary>
		/// Search text used by OnSearchProjectClick and by the "all_projects" list;
		/// HandleKeyDownSearch searches only while it is non-empty.
		/// </summary>
		private string SearchStringText { get; set; }

		/// <summary>
		/// Loads the list named by id and sets the page title; the user name for the per-user lists
		/// comes from DataService.User.
		/// </summary>
		public async Task OnSelectionChanged(string id)
		{
			_bLoadingVisible = true;
			string userid = DataService.User.Username;

			// An id matching no case leaves Data and the title unchanged, but the loading flag is
			// still cleared and the table shown.
			switch (id)
			{
				case "last_opened":
					// The last-opened and favourite lists are capped by their own configured
					// maximum counts.
					Data = await ProjectListEntry.ReadSpecialProjects(userid, "LastViews", GlobalConfiguration.GetConfiguration<int>("MaxListElements:LastOpendProjects"));
					CurPageTitle = "Last Opened";
					break;
				// With no search text entered yet, this passes null or whatever text was last
				// typed.
				case "all_projects":
					Data = await ProjectListEntry.ReadSearchedProjects(SearchStringText);
					CurPageTitle = "AllProjects";
					break;
				case "favourites":
					Data = await ProjectListEntry.ReadSpecialProjects(userid, "Favourites", GlobalConfiguration.GetConfiguration<int>("MaxListElements:FavoritesProjects"));
					CurPageTitle = "Favorites";
					break;
			}

			// The table is shown even when the load returned null; the icon step below runs only
			// for a non-null list because it iterates Data.
			_bLoadingVisible = false;
			ShowTable = true;

			// fakeaufruf
			if (Data != null)
			{
				ApplyFakeSettingsForTesting();
			}
		}

		/// <summary>
		/// Returns the tab's own node list, not a copy, so changes to the result also change the
		/// tab.
		/// </summary>
		private static List<Project> ConvertToProjectTabData(ProjectTab tab)
		{
			return tab.ProjectNodes;
		}

		/// <summary>
		/// Builds a new flat list holding copies of just the folder nodes, in their original order.
		/// </summary>
		private static List<Project> ConvertToFolderProjectTabData(ProjectTab tab)
		{
			List<Project> folderprojectnodeslist = new();

			foreach (Project x in tab.ProjectNodes)
			{
				CopyFolderNodeToFolderNodeList(x, folderprojectnodeslist);
			}
			return folderprojectnodeslist;
		}

		/// <summary>
		/// Adds a trimmed copy of a single node to the list only when it is a folder type; its
		/// child nodes are not visited here.
		/// </summary>
		private static void CopyFolderNodeToFolderNodeList(Project project, List<Project> projectFolderNodesList)
		{
			Project temp = new Project();
			// only directory nodes are needed: 1201(standardfolder) 1202(homefolder)
			// homefolder is a folder, too
			if (project.ccnodetypeid != 1201 && project.ccnodetypeid != 1202)
			{
				return;
			}
				// Only type, keys, name and display HTML are copied; other fields of the new
				// Project keep their defaults.
				temp.ccnodetypeid = project.ccnodetypeid;
				temp.singlekey = project.singlekey;
				temp.parentkeyForDevExpress = project.parentkeyForDevExpress;
				temp.nodename = project.nodename;

				// icon is attached to the displayname here
				temp.longnodenameHTML = "<img src='" + System.Net.WebUtility.HtmlEncode(project.icon) + "'></img> " + System.Net.WebUtility.HtmlEncode(project.nodename);
				// Both the icon path and the name are HTML-encoded, so a name like "A&B" is stored
				// as "A&amp;B" inside the markup.
				projectFolderNodesList.Add(temp);
		}

		/// <summary>
		/// Runs a search on Enter only; other keys, or Enter with an empty box, do nothing.
		/// </summary>
		private async Task HandleKeyDownSearch(KeyboardEventArgs e)
		{
			if (e.Key == "Enter")
			{
				if (!String.IsNullOrEmpty(SearchStringText))
				{
					await OnSearchProjectClick();
				}
			}
		}


		/// <summary>
		/// Method returns the given HTML code as markup
		/// </summary>
		/// <param name="dpt"></param>
		/// <returns></returns>
		private MarkupString ModifyDisplayText(string dpt)
		{
			
			// The cast makes Blazor render the text as raw HTML with no encoding, so callers must
			// pass already-encoded parts, as CopyFolderNodeToFolderNodeList does.
			MarkupString x = (MarkupString)dpt;

			return (x);
		}

		/// <summary>
		/// Returns the tab's ProjectNodes list itself; the local list is not used in the result.
		/// </summary>
		public List<Project> FilterFolderTabData(ProjectTab tab)
		{
			ProjectTab MyTab = tab;
			List<Project> folderprojectnodeslist = new();
			return MyTab.ProjectNodes;
		}

		/// <summary>
		/// True whenever the account service has a current user object.
		/// </summary>
		public bool LoggedIn
		{
			get
			{
				return AccountService.User != null;
			}
		}

		/// <summary>
		/// Setting this switches BuildRenderTree between the grid and the cards on the next render.
		/// </summary>
		private void ToggleProjectListView(bool isDetailsView)
		{
			IsDetailsViewProjectList = isDetailsView;
		}

		/// <summary>
		/// Works only after the grid has been rendered at least once, since ProjectListREF is
		/// captured from it.
		/// </summary>
		private void ColumnChooserButton_Click()
		{
			ProjectListREF.ShowColumnChooser();
		}

		/// <summary>
		/// Adds a tab of type New whose name joins the localized label and today's long date, then
		/// selects it.
		/// </summary>
		private void AddProject()
		{
			ProjectTabs.Add(new ProjectTab()
			{
				Name = $"{Localizer["AddProject"]} {DateTime.Now.ToLongDateString()}",
				Type = EProjectTabType.New,
			});
			// The tab was just appended, so it sits at Count - 1; with 2 tabs before the call the
			// new one is at index 2.
			ActiveTabIndex = ProjectTabs.Count - 1;
		}
		 
		/// <summary>
		/// Ignores its argument and returns Data as it is; the card view draws from this.
		/// </summary>
		private List<ProjectListEntry> DynamicProjectList(string SearchString)
		{

			return (Data);
		}


		/// <summary>
		/// Replaces Data with the results for the current search text and puts the text between »
		/// and « in the title.
		/// </summary>
		public async Task OnSearchProjectClick()
		{
			Data = await ProjectListEntry.ReadSearchedProjects(SearchStringText);
			CurPageTitle = Localizer["SearchResult"] + " »" + SearchStringText + "«";

			// deactivate navigations
			foreach (var x in _overviewSubNavigationItems)
			{
				// Clears the active mark on every sub-navigation entry.
				x.IsActive = false;
			}

			// Assigns the list icons to the search results.
			ApplyFakeSettingsForTesting();
		}


		/// <summary>
		/// Forwards the grid's event unchanged to the parent's RowClick callback.
		/// </summary>
		public async Task OnRowClick(GridRowClickEventArgs args)
		{
			await RowClick.InvokeAsync(args);
		}


		/// <summary>
		/// DataItem is cast with as, so a row that is not a ProjectListEntry gives null and the log
		/// line ends with an empty name.
		/// </summary>
		public async Task OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
		{
			ProjectListEntry chosenProject = e.DataItem as ProjectListEntry;
			Console.WriteLine("\nTabname #OnFocusedRowChanged# at " + DateTime.Now.ToLongDateString() + chosenProject?.displayname);

		}

		/// <summary>
		/// Tabs are matched by name, so with duplicate names only the first match is removed.
		/// </summary>
		private async Task OnRemoveTabPage(CommonProjectTab tab)
		{
			int id = ProjectTabs.FindIndex(t => t.Name == tab.Name);
			Console.WriteLine(id);
			// FindIndex returns -1 when no tab has that name, and then nothing changes.
			if (id > -1)
			{
				ProjectTabs.RemoveAt(id);
				// Requests a re-render so the removed tab disappears.
				StateHasChanged();
			}
		}

		/// <summary>
		/// OnItemClickIcon is the eventhandler which will be called after clicking on the projektlistefeil.
		/// The projecttab will be generated an the projectnodes will be read.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private async Task OnItemClickIcon(ProjectListEntry item)
		{
			// Tabs are matched by display name: if a tab with this name is already open it is just
			// activated, and no nodes are fetched again.
			int id = ProjectTabs.FindIndex(t => t.Name == item.displayname);

			if (id > -1)
			{
				ActiveTabIndex = id;
				return;
			}

			// A new project tab starts empty and receives its nodes below before it is appended.
			ProjectTab projectTab = new ProjectTab()
			{
				Name = item.displayname,
				Type = EProjectTabType.Project
			};

			// await ReadProjectNodes -> set tab.ProjectNodes
			List<Project> newProject = await ReadProjectNodes(item.ccrootid);
			// ReadProjectNodes never returns null, so the tab always gets a list, possibly empty.
			projectTab.ProjectNodes = newProject;
			ActiveTabIndex = ProjectTabs.Count;
			// Both indices are set before the new tab is appended, so they are computed from the
			// count of the existing tabs, not including the new one. With 3 tabs open,
			// both indices become 3, which is where the new tab
			// lands.
			TabsRef.ActiveTabIndex = ProjectTabs.Count;
			ProjectTabs.Add(projectTab);

		}

		/// <summary>
		/// Fetches all nodes under the given root from the web API, then sets each node's icon and
		/// its parent key for the tree view.
		/// </summary>
		public async Task<List<Project>> ReadProjectNodes(long ccrootid)
		{
			List<Project> project = new();
			// Three query parameters, filled in order: the field list, a count request and the
			// root id.
			DataService.DataServiceParameter[] para1 = new DataService.DataServiceParameter[3];

			// Only these columns are requested for each node; the fields below read from these
			// values.
			string selectstring = "nodeid, nodepos, parentkey, singlekey, nodename, filetypename, filetypeid, ccnodetypename, ccnodetypeid, typestring, filerolename, fileroleid, filesjson, filerelease";

			DataService.DataServiceParameter selectparam1 = new DataService.DataServiceParameter();
			selectparam1.VariableWhichHoldsValue = selectstring;
			selectparam1.UrlParaToMapParaTo = "$select";
			selectparam1.Operator = DataService.DataServiceParameterOperator.And;
			para1[0] = selectparam1;

			// Sent as the "$count" query option with the value "true".
			string countstring = "true";

			DataService.DataServiceParameter countparam2 = new DataService.DataServiceParameter();
			countparam2.VariableWhichHoldsValue = countstring;
			countparam2.UrlParaToMapParaTo = "$count";
			countparam2.Operator = DataService.DataServiceParameterOperator.And;
			para1[1] = countparam2;


			// The root id goes to the "ccroot" parameter and selects which project's nodes are
			// returned.
			DataService.DataServiceParameter myPara = new DataService.DataServiceParameter();
			myPara.VariableWhichHoldsValue = ccrootid;
			myPara.UrlParaToMapParaTo = "ccroot";
			myPara.Operator = DataService.DataServiceParameterOperator.And;
			para1[2] = myPara;

			// A null response becomes an empty list, so the loop and count below always have a
			// list to use.
			project = await DataService.GetDataFromWebApiWithParams<List<Project>>("/project/allnodesforccrootneo", para1) ?? new List<Project>();

			// workaround for papierkorb nodes - papierkorb-node has parentid 0
			// DevExpress does not work correctly with it
			// = parent-node-id of wastebasket is null
			string wastebasketParentId = (from x in project
										  where x.ccnodetypeid == (int) ECCNodeType.Wastebasket
										  select x.parentkey).FirstOrDefault();

			// Each node gets an icon and a parent key for the tree; nothing is removed or
			// reordered.
			foreach (Project x in project)
			{
				// Icons are chosen by file type first; the node type is consulted only when the
				// file type is 0.
				switch (x.filetypeid)
				{

					case 1:
						x.icon = "/images/de-de.svg";
						break;
					case 2:
						x.icon = "/images/de-de.svg";
						break;
					case 3:
						x.icon = "/images/de-de.svg";
						break;
					case 4:
						x.icon = "/images/de-de.svg";
						break;
					case 5:
						x.icon = "/images/de-de.svg";
						break;
					case 6:
						x.icon = "/images/de-de.svg";
						break;
					case 7:
						x.icon = "/images/de-de.svg";
						break;
					case 8:
						x.icon = "/images/de-de.svg";
						break;
					case 9:
						x.icon = "/images/de-de.svg";
						break;
					case 10:
						x.icon = "/images/en-us.svg";
						break;
					case 11:
						x.icon = "/images/en-us.svg";
						break;
					case 12:
						x.icon = "/images/en-us.svg";
						break;
					case 13:
						x.icon = "/images/en-us.svg";
						break;
					case 14:
						x.icon = "/images/en-us.svg";
						break;
					case 15:
						x.icon = "/images/en-us.svg";
						break;
					case 16:
						x.icon = "/images/en-us.svg";
						break;
					case 17:
						x.icon = "/images/en-us.svg";
						break;
					case 18:
						x.icon = "/images/en-us.svg";
						break;
					case 19:
						x.icon = "/images/en-us.svg";
						break;
					case 20:
						x.icon = "/images/en-us.svg";
						break;
					case 21:
						x.icon = "/images/en-us.svg";
						break;
					case 22:
						x.icon = "/images/en-us.svg";
						break;
					case 23:
					case 24:
					case 25:
					case 26:
					case 27:
					case 28:
						x.icon = "/images/word-icon 1.png";
						break;
					case 29:
					case 30:
					case 31:
						x.icon = "/images/en-gb.png";
						break;
					case 32:
						x.icon = "/images/en-us.svg";
						break;
					case 33:
						x.icon = "/images/en-us.svg";
						break;
					case 34:
						x.icon = "/images/en-us.svg";
						break;
					case 35:
						x.icon = "/images/en-us.svg";
						break;
					case 36:
						x.icon = "/images/en-us.svg";
						break;
					case 37:
					case 38:
						x.icon = "/images/en-gb.png";
						break;
					case 39:
						x.icon = "/images/en-us.svg";
						break;
					case 40:
					case 41:
						x.icon = "/images/en-gb.png";
						break;
					case 42:
						x.icon = "/images/en-us.svg";
						break;
					case 43:
						x.icon = "/images/en-us.svg";
						break;
					case 44:
						x.icon = "/images/en-us.svg";
						break;
					case 45:
						x.icon = "/images/en-us.svg";
						break;
					case 46:
						x.icon = "/images/en-us.svg";
						break;
					case 47:
						x.icon = "/images/en-us.svg";
						break;
					case 48:
						x.icon = "/images/email.svg";
						break;
					case 49:
					case 50:
						x.icon = "/images/de-de.svg";
						break;
					case 51:
						x.icon = "/images/pdf-icon 1.png";
						break;
					case 52:
						x.icon = "/images/de-de.svg";
						break;
					case 53:
					case 54:
						x.icon = "/images/de-de.svg";
						break;
					case 55:
						x.icon = "/images/en-us.svg";
						break;
					case 56:
						x.icon = "/images/en-us.svg";
						break;
					case 57:
						x.icon = "/images/en-us.svg";
						break;
					case 58:
						x.icon = "/images/de-de.svg";
						break;
					case 59:
					case 60:
						x.icon = "/images/de-de.svg";
						break;
					case 61:
						x.icon = "/images/de-de.svg";
						break;
					case 62:
						x.icon = "/images/de-de.svg";
						break;
					case 63:
						x.icon = "/images/de-de.svg";
						break;
					case 64:
					case 65:
						x.icon = "/images/excel-icon 1.png";
						break;
					case 66:
						x.icon = "/images/excel-icon 1.png";
						break;
					case 67:
						x.icon = "/images/excel-icon 1.png";
						break;
					case 68:
					case 69:
					case 70:
					case 71:
					case 72:
						x.icon = "/images/excel-icon 1.png";
						break;
					case 73:
						x.icon = "/images/de-de.svg";
						break;
					case 74:
						x.icon = "/images/de-de.svg";
						break;
					// Reached for file type 0 and for any file type not listed above.
					default:
						// A file type of 0 means the icon depends on the node type.
						if(x.filetypeid == 0)
						{
							// Each listed node type has its own icon; other node types get the
							// generic file icon.
							switch (x.ccnodetypeid)
							{
								case (int) ECCNodeType.Wastebasket:
									x.icon = "/images/trash 1.png";
									break;
								// == Directory (Standard= folder and HomeFolder= 1202) with icon
								case (int) ECCNodeType.PDMRoot:
								case (int) ECCNodeType.COOLRoot:
									x.icon = "/images/Folder Closed 1.png";
									break;
								case (int) ECCNodeType.FullListDefinition:
									x.icon = "/images/template.svg";
									break;
								case (int) ECCNodeType.FileCategoryDefinition:
									x.icon = "/images/category.svg";
									break;
								case (int) ECCNodeType.CreateNewFilesHolder:
									x.icon = "/images/file.svg";
									break;
								case (int) ECCNodeType.WriteNewFileDefinition:
									x.icon = "/images/fileplus.svg";
									break;
								case (int) ECCNodeType.EmailHolder:
									x.icon = "/images/email.svg";
									break;
								case (int) ECCNodeType.NodeHolder:
									x.icon = "/images/fillist.svg";
									break;
								// Generic icon for node types not listed.
								default:
									x.icon = "/images/file_1.svg";
									break;
							}
						}
						else
						{
							// Same generic icon for unlisted non-zero file types.
							x.icon = "/images/file_1.svg";
						}
						break;
				}
				// Every node that shares the wastebasket's parent key becomes a root for the tree,
				// the wastebasket included. With no wastebasket the key is null, so only nodes
				// with a null parent key match, and those stay null.
				if (x.parentkey == wastebasketParentId)
				{
					x.parentkeyForDevExpress = null;
				}
				else
				{
					x.parentkeyForDevExpress = x.parentkey;
				}
				// Writes one line per node to the console, with its keys, types and name.
				Console.WriteLine($"singlekey: {x.singlekey} parentkey:{x.parentkey} parentnode(Kopie von parentkey für Papierkorb-0-Manipultion der Hierarchie): {x.parentkeyForDevExpress} nodetype: {x.nodetype} ccnodetypename: {x.ccnodetypename} ccnodetypeid: {x.ccnodetypeid} Filetypename: {x.filetypename} filetypeid: {x.filetypeid} nodename: {x.nodename} ");
				// Attached file entries are only logged here, and missing lists at either level
				// are skipped.
				if (x.filesjson != null)
				{
					foreach (Filesjson item in x.filesjson)
					{
						Console.WriteLine($"asof:  {item.asof} ");
						
						if (item.files != null)
						{
							foreach(DorlaBex.Shared.Models.File attfile in item.files)
							{
								Console.WriteLine($"attfile:  {attfile.ccfile.ccnode}  sfname: {attfile.ccfile.sfname} wfname: {attfile.ccfile.wfname} ");
							}
						}
					}
				}
			}

			// Logs the number of nodes fetched.
			Logger.Info("OnFocusedRowChanged Projects Count: " + project.Count);

			return project;

		}

		/// <summary>
		/// untested functions for setting fake settings
		/// need to be evaluated
		/// </summary>
		private async void OnBookmarkClick()
		{
			Data[0].displayname = "Gesetzt";
		}


		/// <summary>
		/// untested functions for setting fake settings
		/// need to be evaluated
		/// </summary>
		private void ApplyFakeSettingsForTesting()
		{
			// The counter i is the 1-based position in Data and picks each entry's icon.
			int i = 0;
			foreach (var dovoitem in Data)
			{
				i++;
				dovoitem.icon = "/images/PersonPreview.png";
				// Later checks overwrite earlier ones, so the last matching divisor wins: entry 14
				// gets the %2 icon, then the %7 one; entry 1 keeps the first icon.
				if (i % 2 == 0) { dovoitem.icon = "/images/de-DE.svg"; }
				if (i % 7 == 0) { dovoitem.icon = "/images/en-US.svg"; }
				if (i % 9 == 0) { dovoitem.icon = "/images/Obvozo_Logo.png"; }
				if (i % 11 == 0) { dovoitem.icon = "/images/en-GB.svg"; }
				if (i % 13 == 0) { dovoitem.icon = "/images/SplashLogin.png"; }
				if (i % 17 == 0) { dovoitem.icon = "/images/pdm_Logo_Quadrat.png"; }
				ShowTable = true;
			}
			// Hides the loading panel once the icons are set.
			_bLoadingVisible = false;
		}

		/// <summary>
		/// Sequence numbers are fixed constants because Blazor uses them to compare renders; the
		/// same numbers repeat for each card in the loop.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The scroll wrapper always gets a fixed 7.5rem offset.
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-scrollable");
			builder.AddAttribute(2, "style", "--offset-y: 7.5rem");

			// The loading panel wraps the grid or the cards and blocks them while _bLoadingVisible
			// is true.
			builder.OpenComponent<DxLoadingPanel>(3);
			builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
			builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
			builder.AddComponentParameter(6, "IsContentBlocked", true);
			builder.AddComponentParameter(7, "Text", Localizer["Projekte werden geladen..."].Value);
			builder.AddComponentParameter(8, "Visible", _bLoadingVisible);
			// Lets the panel write its visibility back into _bLoadingVisible.
			builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { _bLoadingVisible = value; }));
			// Draws the grid when IsDetailsViewProjectList is true and the cards otherwise.
			builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
			{
				// Grid view: a single row can be selected by clicking, the footer shows a count,
				// and rows scroll virtually.
				if (IsDetailsViewProjectList)
				{
					content.OpenComponent<DxGrid>(11);
					content.AddComponentParameter(12, "AllowSelectRowByClick", true);
					content.AddComponentParameter(13, "CssClass", "pdm-grid");
					content.AddComponentParameter(14, "Data", Data);
					content.AddComponentParameter(15, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
					content.AddComponentParameter(16, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
					content.AddComponentParameter(17, "FooterDisplayMode", GridFooterDisplayMode.Always);
					content.AddComponentParameter(18, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClick));
					content.AddComponentParameter(19, "SelectionMode", GridSelectionMode.Single);
					content.AddComponentParameter(20, "SkeletonRowsEnabled", (bool?)true);
					content.AddComponentParameter(21, "VirtualScrollingEnabled", true);
					// Shown by the grid when Data has no rows.
					content.AddAttribute(22, "EmptyDataAreaTemplate", (RenderFragment<GridEmptyDataAreaTemplateContext>)(emptyContext => emptyBuilder =>
					{
						emptyBuilder.AddContent(23, "Es konnten keine Projekte gefunden werden.");
					}));
					content.AddAttribute(24, "Columns", (RenderFragment)(columns =>
					{
						columns.OpenComponent<DxGridDataColumn>(25);
						columns.AddComponentParameter(26, "AllowSort", (bool?)false);
						columns.AddComponentParameter(27, "Caption", " ");
						columns.AddComponentParameter(28, "FieldName", "icon");
						columns.AddComponentParameter(29, "Width", "7.5rem");
						// Uses the icon field's display text as the image source for each row.
						columns.AddAttribute(30, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
						{
							cell.OpenElement(31, "img");
							cell.AddAttribute(32, "alt", "Data Icon");
							cell.AddAttribute(33, "class", "pdm-grid-image");
							cell.AddAttribute(34, "src", context.DisplayText);
							cell.CloseElement();
						}));
						columns.CloseComponent();

						columns.OpenComponent<DxGridDataColumn>(36);
						columns.AddComponentParameter(37, "Caption", Localizer["Name"].Value);
						columns.AddComponentParameter(38, "FieldName", "displayname");
						columns.AddComponentParameter(39, "Width", "100%");
						columns.CloseComponent();

						columns.OpenComponent<DxGridDataColumn>(41);
						columns.AddComponentParameter(42, "Caption", Localizer["DateCreated"].Value);
						columns.AddComponentParameter(43, "DisplayFormat", "dd.MM.yyyy");
						columns.AddComponentParameter(44, "FieldName", "created");
						columns.AddComponentParameter(45, "Width", "8rem");
						columns.CloseComponent();

						columns.OpenComponent<DxGridDataColumn>(47);
						columns.AddComponentParameter(48, "Caption", Localizer["LastOpenedAt"].Value);
						columns.AddComponentParameter(49, "FieldName", "lastedopened");
						columns.AddComponentParameter(50, "Width", "11rem");
						// Wraps the last-opened value so its column can be styled through its own
						// CSS class.
						columns.AddAttribute(51, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
						{
							cell.OpenElement(52, "div");
							cell.AddAttribute(53, "class", "pdm-last-opened-column");
							cell.AddContent(54, context.DisplayText);
							cell.CloseElement();
						}));
						columns.CloseComponent();

						columns.OpenComponent<DxGridDataColumn>(56);
						columns.AddComponentParameter(57, "AllowSort", (bool?)false);
						columns.AddComponentParameter(58, "Caption", " ");
						columns.AddComponentParameter(59, "FieldName", "Actions");
						columns.AddComponentParameter(60, "Width", "5rem");
						// Each row gets the same fixed action icons, written as raw markup.
						columns.AddAttribute(61, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
						{
							cell.AddMarkupContent(62, "<div class=\"pdm-grid-actions\"><i class=\"ph-thin ph-bookmark-simple\" onclick=\"OnBookmarkClick()\"></i>\r\n<i class=\"ph-thin ph-dots-three\" onclick=\"OnBookmarkClick()\"></i></div>");
						}));
						columns.CloseComponent();
					}));
					// Counts the rows by their displayname field and shows the count in the
					// footer.
					content.AddAttribute(63, "TotalSummary", (RenderFragment)(summary =>
					{
						summary.OpenComponent<DxGridSummaryItem>(64);
						summary.AddComponentParameter(65, "FieldName", "displayname");
						summary.AddComponentParameter(66, "SummaryType", GridSummaryItemType.Count);
						summary.CloseComponent();
					}));
					// Stores the grid instance so ColumnChooserButton_Click can open its column
					// chooser.
					content.AddComponentReferenceCapture(67, value => { ProjectListREF = (DxGrid)value; });
					content.CloseComponent();
				}
				else
				{
					// Card view: one card per list entry, showing the icon, name, creation date
					// and last-opened value.
					content.OpenElement(68, "div");
					content.AddAttribute(69, "class", "pdm-project-card-view");
					// DynamicProjectList returns Data unchanged, so the cards show the same list
					// as the grid.
					foreach (ProjectListEntry item in DynamicProjectList(SearchStringText))
					{
						content.OpenComponent<Card>(70);
						// The foreach variable is new for each pass, so each card's click opens
						// its own entry's tab.
						content.AddComponentParameter(71, "Click", EventCallback.Factory.Create(this, () => OnItemClickIcon(item)));
						content.AddAttribute(72, "CardHeader", (RenderFragment)(header =>
						{
							header.OpenElement(73, "img");
							header.AddAttribute(74, "class", "pdm-card-img");
							header.AddAttribute(75, "src", item.icon);
							header.CloseElement();
						}));
						content.AddAttribute(76, "CardTitle", (RenderFragment)(title =>
						{
							title.AddContent(77, item.name);
						}));
						content.AddAttribute(78, "CardSubtitle", (RenderFragment)(subtitle =>
						{
							subtitle.AddContent(79, item.created);
						}));
						// The footer joins the localized label, a space and the last-opened value.
						content.AddAttribute(80, "CardFooter", (RenderFragment)(footer =>
						{
							footer.AddContent(81, Localizer["zuletzt geöffnet:"].Value);
							footer.AddContent(82, " ");
							footer.AddContent(83, item.lastedopened);
						}));
						content.CloseComponent();
					}
					content.CloseElement();
				}
			}));
			builder.CloseComponent();

			builder.CloseElement();
		}
	}
}

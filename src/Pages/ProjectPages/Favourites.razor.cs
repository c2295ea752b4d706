namespace DorlaBex.Pages.ProjectPages;

using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Shared;
using Shared.Enums;
using Shared.Models;
using Shared.Models.Tabs; 
using Shared.Utils;
using static Shared.Services.DataService;
using Shared.Services;

public partial class Favourites

{
	 #region Injects
	
    [Inject]
    public ProjectService ProjectService { get; set; } = null!;

    #endregion

    #region Members

    private List<ProjectListEntry> _projectList = new List<ProjectListEntry>();
    private DxGrid                 _projectListReference = new DxGrid();

    #endregion

    protected override async Task OnInitializedAsync()
    {
	    _bLoadingVisible = true;
	    // With no logged-in user, userid is null and is passed on unchanged.
	    var userid = DataService.User?.Username;
	    // Renders once with the loading panel shown before the await, so the panel is visible
	    // while the request runs.
	    StateHasChanged();

	    _projectList = await ProjectListEntry.ReadSpecialProjects(
				userid, "Favourites",
				GlobalConfiguration.GetConfiguration<int>("MaxListElements:FavoritesProjects"));

	    _bLoadingVisible = false;

		// In debug builds this runs after the load, so the icons it sets replace the ones the server returned.
#if DEBUG
		ApplyFakeSettingsForTesting();
#endif

    	StateHasChanged();

    	await base.OnInitializedAsync();
    }

    #region Localization

	[Inject]
	private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;

    #endregion

    #region Onclick/events
    
    private async Task OnItemClickIcon(ProjectListEntry item)
    {
	}

    public async Task OnRowClick(GridRowClickEventArgs args)
    {
	    // The grid row values are read by field name, so these strings must match the property
	    // names of the bound entries.
	    ProjectTab ret = new ProjectTab()
	    {
		    Name     = (string) args.Grid.GetRowValue(args.VisibleIndex, "displayname"),
		    IdString = (string) args.Grid.GetRowValue(args.VisibleIndex, "idstring"),
		    Type     = EProjectTabType.Project
	    };
	    
	    // ccrootid is read and cast to long; a row without a long value there throws before the
	    // tab is published.
	    ret.ProjectNodes = await ReadProjectNodes((long) args.Grid.GetRowValue(args.VisibleIndex, "ccrootid"));
	    // The tab is published only after its node tree has loaded, so subscribers get it
	    // complete.
	    ProjectService.ProjectTabSubject.Next(ret);
    }

    private async Task OnBookmarkClick()
    {
		
    }
	#endregion

	#region helpers for favorites ?!?
	private static async Task<List<Project>?> ReadProjectNodes(long ccrootid)
	{
		var selectstring = "nodeid, nodepos, parentkey, singlekey, nodename, filetypename, filetypeid, " +
		                   "ccnodetypename, ccnodetypeid, typestring, filerolename, fileroleid, filesjson, filerelease";
		var selectParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = selectstring,
			UrlParaToMapParaTo      = "$select",
			Operator                = DataServiceParameterOperator.And
		};

		var countstring = "true";
		var countParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = countstring,
			UrlParaToMapParaTo      = "$count",
			Operator                = DataServiceParameterOperator.And
		};

		var dataServiceParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = ccrootid,
			UrlParaToMapParaTo      = "ccroot",
			Operator                = DataServiceParameterOperator.And
		};

		var ignoreTrashcanstring = "false";
		var ignoreTrashcanParam = new DataServiceParameter()
		{
			VariableWhichHoldsValue = ignoreTrashcanstring,
			UrlParaToMapParaTo      = "IgnoreTrashcan",
			Operator                = DataServiceParameterOperator.And
		};

		
		var project = await GetDataFromWebApiWithParams<List<Project>>(
			"/project/allnodesforccrootneo", selectParam, countParam, dataServiceParam, ignoreTrashcanParam);
		project ??= new List<Project>();

		// Only the first Wastebasket node counts; if there is none, this is
		// null, and then nodes whose parentkey is also null match below.
		var wastebasketParentId = project.Where(x => x.ccnodetypeid == (int) ECCNodeType.Wastebasket)
		                                 .Select(x => x.parentkey)
		                                 .FirstOrDefault();

		// Each node gets an icon from its file type range first; the node type only decides when
		// filetypeid is 0.
		foreach (var item in project)
		{
			switch (item.filetypeid)
			{
				case >= 1 and <= 9:
					item.icon = "/images/de-de.svg";
					break;
				case >= 10 and <= 22:
					item.icon = "/images/en-us.svg";
					break;
				case >= 23 and <= 28:
					item.icon = "/images/word-icon 1.png";
					break;
				case >= 29 and <= 31:
					item.icon = "/images/en-gb.png";
					break;
				case >= 32 and <= 36:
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
				case >= 42 and <= 47:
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
				case >= 55 and <= 57:
					item.icon = "/images/en-us.svg";
					break;
				case >= 58 and <= 67:
					item.icon = "/images/de-de.svg";
					break;
				case >= 68 and <= 72:
					item.icon = "/images/excel-icon 1.png";
					break;
				case 73:
				case 74:
					item.icon = "/images/de-de.svg";
					break;
				default:

					// A filetypeid of 0 marks a structural node, so the icon follows ccnodetypeid;
					// any other unlisted id gets the generic file icon.
					if (item.filetypeid == 0)
					{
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

			// Siblings of the Wastebasket get no DevExpress parent, so they show as top-level
			// rows; every other node keeps its own parentkey as the tree link.
			if (item.parentkey == wastebasketParentId)
			{
				item.parentkeyForDevExpress = null;
			}
			else
			{
				item.parentkeyForDevExpress = item.parentkey;
			}
		}

		Logger.Info("OnFocusedRowChanged Projects Count: " + project.Count);
		return project;
	}
    #endregion

	#region local functions

	public async Task OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
	{
	}

	#endregion

	#region Buttons
	private void AddProject()
	{
		// The tab name is the localized label followed by the local date, so two new tabs opened
		// on the same day share a name.
		ProjectService.ProjectTabSubject.Next(new CommonProjectTab()
		{
			Name = $"{Localizer["AddProject"]} " + System.DateTime.Now.ToLongDateString(),
			Type = EProjectTabType.New
		});
	}

	private void ColumnChooserButton_Click()
	{
		// Works only once the grid has been rendered; in card view the @ref does not point to a
		// live grid.
		_projectListReference.ShowColumnChooser();
	}

	#endregion

	#region Debug

	/// <summary>
	/// Replaces every icon loaded from the server with a fixed pattern based on the entry's
	/// position, counting from 1.
	/// </summary>
	private void ApplyFakeSettingsForTesting()
	{
		var cnt = 0;
		foreach (var entry in _projectList)
		{
			cnt++;
			entry.icon = "/images/PersonPreview.png";
			// Later checks overwrite earlier ones, so the highest matching divisor wins: entry 14
			// matches 2 and 7 and ends with en-US, and entry 18 matches 2 and 9 and ends with the
			// logo.
			if (cnt % 2 == 0)
			{
				entry.icon = "/images/de-DE.svg";
			}

			if (cnt % 7 == 0)
			{
				entry.icon = "/images/en-US.svg";
			}
			
			if (cnt % 9 == 0)
			{
				entry.icon = "/images/Obvozo_Logo.png";
			}

			if (cnt % 11 == 0)
			{
				entry.icon = "/images/en-GB.svg";
			}
			
			if (cnt % 13 == 0)
			{
				entry.icon = "/images/SplashLogin.png";
			}
			
			if (cnt % 17 == 0)
			{
				entry.icon = "/images/pdm_Logo_Quadrat.png";
			}
		}

		_bLoadingVisible = false;
		
	}

	#endregion

	private bool IsDetailsViewProjectList { get; set; } = true;
	private bool _bLoadingVisible = true;

	private void ToggleProjectListView(bool isDetailsView)
	{
		IsDetailsViewProjectList = isDetailsView;
	}
}

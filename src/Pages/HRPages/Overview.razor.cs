/*
 * Code-behind for an authorized HR overview page that loads employees, tracks the focused grid row
 * and lays out a collapsible sub navigation bar. OnParametersSetAsync fetches the employee list
 * from "/hr/employees" into EmployeeData, and OnFocusedRowChanged copies the focused grid row into
 * SelectedEmployeeItem. OnToggleClick flips IsSubNavBarExpanded, whose setter recomputes the grid
 * column start and span fields and the bar's CSS class, while SubNavBarWidth reads the same flag.
 * A small dictionary keeps at most one accordion panel open, and GetIdentityTypeIconHtml turns an
 * identity type into icon markup.
 */
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System.Text.Json;
using System.Web;
using Employee_Web = pdmBusinessLogic.Views.HR.Employee_Web;
using File = System.IO.File;
using Logger = DorlaBex.Shared.Utils.Logger;


namespace DorlaBex.Pages.HRPages;

[Authorize]
public partial class Overview
{
	#region Fields
	/// <summary>
	/// Created directly rather than injected; the layout width properties below read through this
	/// instance.
	/// </summary>
	IGlobalService gs = new GlobalService();

	List<Employee_Web>? EmployeeData { get; set; }
	Employee_Web SelectedEmployeeItem { get; set; } = new Employee_Web();

	[Inject] public IAccountService AccountService { get; set; } = null!;

	#region css Logic

	// Not production ready, just for local CSS debugging
	private bool localCssDebugFlag = false;
    private string FlyoutNavBarWidth => gs.FlyoutNavBarWidth;
    private string FlyoutNavBarButtonWidth => gs.FlyoutNavBarButtonWidth;
    private string ContentListHeight => gs.ContentListHeight;
	/// <summary>
	/// While the debug flag is off, each debug style returns the same placeholder class name; once
	/// ToggleDebugFlag turns it on, each returns a different background class.
	/// </summary>
	private string LocalCssDebugStyle_01 => localCssDebugFlag ? "bg-danger" : "ALVAVAN-Empty-Class";
	private string LocalCssDebugStyle_02 => localCssDebugFlag ? "bg-info" : "ALVAVAN-Empty-Class";
	private string LocalCssDebugStyle_03 => localCssDebugFlag ? "bg-warning" : "ALVAVAN-Empty-Class";

	/// <summary>
	/// Follows IsSubNavBarExpanded: the configured width while expanded, "0px" while collapsed.
	/// </summary>
	private string SubNavBarWidth
	{
		get
		{
			return IsSubNavBarExpanded ? gs.SubNavBarWidth : "0px";
		}
	}

	#endregion

	/// <summary>
	/// Maps each panel name to its open state; ToggleIsOpen keeps at most one of them true.
	/// </summary>
	private Dictionary<string, bool> d_isToggleOpen = new Dictionary<string, bool>
	{
		{ "Favorites", false },
		{ "AllFolders", false }
	};
	private void ToggleDebugFlag()
	{
		localCssDebugFlag = !localCssDebugFlag;
	}
	/// <summary>
	/// Sets the given key to true and every other key to false, so an unknown key closes all panels
	/// and adds no entry.
	/// </summary>
	private void ToggleIsOpen(string openToggleKey)
	{
		foreach (var item in d_isToggleOpen)
		{
			if (item.Key == openToggleKey)
				d_isToggleOpen[openToggleKey] = true; // open selected panel
			else
				d_isToggleOpen[item.Key] = false; // close other toggles
		}
	}


	private DxGridLayoutItem navbarRef = new DxGridLayoutItem();
	private DxGridLayout GridLayoutRef = new DxGridLayout();

	object? Data { get; set; }
	string SearchText { get; set; }
	string GridSearchText { get; set; }

	IGrid EmployeeGridREF { get; set; }
	object SelectedContactItem { get; set; }

	#endregion
	[Parameter] public string StateCssClass { get; set; }


	int startColumnContent = 2;
	int spanColumnContent = 2;
	int startColumnSubNavBar = 1;
	int spanColumnSubNavBar = 1;
	string SubNavBarStateCssClass { get; set; }
		bool _isSubNavBarExpanded = true;

	/// <summary>
	/// Backs the grid layout: when expanded, the sub nav bar takes column 1 with span 1 and the
	/// content starts at column 2 with span 2; when collapsed, the bar's span drops to 0 and the
	/// content covers columns 1 to 3.
	/// </summary>
	bool IsSubNavBarExpanded
	{
		get
		{
			return _isSubNavBarExpanded;
		}
		set
		{
			// The CSS class is only rewritten on a real change, so it stays null until the first
			// toggle; the column values below are reassigned on every set.
			if (_isSubNavBarExpanded != value)
			{
				SubNavBarStateCssClass = value ? "expand" : "collapse";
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
	/// The re-render request goes through InvokeAsync and is not awaited.
	/// </summary>
	private void OnToggleClick()
	{
		IsSubNavBarExpanded = !IsSubNavBarExpanded;
		Logger.Info($"render {ShouldRender()}");
		InvokeAsync(StateHasChanged);
	}


	void OnHrItemClick(AccordionItemClickEventArgs args)
	{
		Logger.Info($"OnHrItemClick");
	}

#pragma warning disable CS0618 // Typ oder Element ist veraltet
	void OnHrItemCollapsed(AccordionItemClickEventArgs args)
#pragma warning restore CS0618 // Typ oder Element ist veraltet
	{
		Logger.Info($"OnHrItemCollapsed");
	}
	void OnHrItemExpanded()
	{
		Logger.Info($"OnHrItemExpanded");
	}

    void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
    {
        Logger.Info($"------> OnFocusedRowChanged:  before if ");

        // A null event or data item leaves the previous selection in place.
        if (e != null && e.DataItem != null)
        {
            SelectedEmployeeItem = e.DataItem as Employee_Web;

            Logger.Info($"------> OnFocusedRowChanged:  e.DataItem: +++>" + SelectedEmployeeItem.displayname + "<+++");
        }
    }

    #region Events

    protected override void OnInitialized()
	{
		base.OnInitialized();
	}

	/// <summary>
	/// True whenever the account service currently holds a user.
	/// </summary>
	public bool LoggedIn => AccountService.User != null;

	protected override async Task OnInitializedAsync()
	{
		await base.OnInitializedAsync();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		await base.OnAfterRenderAsync(firstRender);
	}
	/// <summary>
	/// Runs each time the parent supplies parameters, so the employee list is requested again on
	/// every such pass, passing the value true under the name "validonly".
	/// </summary>
	protected override async Task OnParametersSetAsync()
	{
		bool validonly = true;
		EmployeeData = await DataService.GetDataFromWebApi<List<Employee_Web>, bool>("/hr/employees", validonly, "validonly");
		// A null result is only logged; EmployeeData stays null.
		if (EmployeeData == null)
		{
			Logger.Info("noch null");
		}
		else
		{
			Logger.Info("OnParametersSetAsync EmployeeData.Count: " + EmployeeData.Count);
		}
	}
	/// <summary>
	/// Male and female map to a person icon span with different colour classes and a title; any
	/// other value returns plain text. Wrapping in MarkupString makes Blazor render the string as
	/// raw HTML instead of encoding it.
	/// </summary>
	public MarkupString GetIdentityTypeIconHtml(EIdentityType identitytype)
	{
		string htmlRes = "";
		switch (identitytype)
		{
			case EIdentityType.male:
				htmlRes = "<span class='oi oi-person text-primary py-1 px-2' title='Herr'></span>";
				break;
			case EIdentityType.female:
				htmlRes = "<span class='oi oi-person text-danger py-1 px-2' title='Frau'></span>";
				break;
			default:
				htmlRes = "Unkown IdentityType";
				break;
		}
		return new MarkupString(htmlRes);
	}

	#endregion


	#region callbacks
	private async Task CallbackDocuments(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}
	private async Task CallbackdocumentsWord(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsExcel(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsPDF(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsScheduler(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsMail(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsSubfolder(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackDocuments2(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackOpen(ToolbarItemClickEventArgs args)
	{

		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackReserve(ToolbarItemClickEventArgs args)
	{

		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackRelease(ToolbarItemClickEventArgs args)
	{

		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsLock(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsUnlock(ToolbarItemClickEventArgs args)
	{


		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackdocumentsProperties(ToolbarItemClickEventArgs args)
	{

		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}
	private async Task CallbackdocumentsFollowup(ToolbarItemClickEventArgs args)
	{

		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}

	private async Task CallbackCopyMenue(ToolbarItemClickEventArgs args)
	{

		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}


	private async Task CallbackSaveMenue(ToolbarItemClickEventArgs args)
	{
		// default for DevExtreme toolbar
		await Task.CompletedTask;
	}
	#endregion
}

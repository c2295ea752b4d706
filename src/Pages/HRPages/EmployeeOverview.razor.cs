/*
 * Loads the employee list from the web API once when the page initializes and keeps it in a field
 * for the grid. It also tracks which grid row has focus. The selected employee starts as a new
 * empty object, and changes only when a focus event carries a data item.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using pdmBusinessLogic.Views.HR;
using DorlaBex.Dalrevo;
using DorlaBex.Shared;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using System.Net.Http.Json;
using DevExpress.Blazor;
using System.Runtime.CompilerServices;

namespace DorlaBex.Pages.HRPages;

public partial class EmployeeOverview
{
	#region Fields

	private string _searchStringText = string.Empty;
	private bool _isLoadingVisible = true;
	private List<Employee_Web> _employeeData = new List<Employee_Web>();
	#endregion

	#region Properties

	private IGrid EmployeeGridREF { get; set; }

	/// <summary>
	/// The selection starts as an empty Employee_Web, so bindings to it have an object before any
	/// row gets focus.
	/// </summary>
	private Employee_Web SelectedEmployeeItem { get; set; } = new Employee_Web();

	#endregion

	#region Lifecycle-Events

	protected override async Task OnInitializedAsync()
	{
		var websearchResult = await DataService.GetDataFromWebApi<List<Employee_Web>, bool>("/hr/employees", true, "validonly");
		// A null response becomes an empty list so the grid never sees null.
		_employeeData = websearchResult ?? new List<Employee_Web>();

		// The loading panel is hidden once the request has returned, also when no employee arrives.
		this._isLoadingVisible = false;
		StateHasChanged();

		await base.OnInitializedAsync();

	}


	#endregion

	#region Functions

	public void AddEmployee()
	{

	}

	public void OnSearchEmployeeClick()
	{
	}

	private void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e) {
		// If the event has no data item, the previous selection stays in place.
		if (e?.DataItem != null) {
			// If the data item is not an Employee_Web, the as cast sets the selection to null.
			SelectedEmployeeItem = e.DataItem as Employee_Web;
		}
	}
	#endregion
}

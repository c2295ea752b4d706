/*
 * Keeps the date a resource plan is shown from, which OnToday resets to today and OnChangeDate
 * moves by 14 days either way, re-rendering after each change.
 */
using Microsoft.AspNetCore.Components;
using DorlaBex.Shared.Extensions;
using System.Linq.Expressions;


namespace DorlaBex.Pages.HRPages;

public partial class ResourcePlanning : ComponentBase
{
	DateTime _currentDate = DateTime.Today;
	const int Days = 14;

	void OnToday()
	{
		_currentDate = DateTime.Today;
		StateHasChanged();
	}
	void OnChangeDate(bool isNext)
	{
		_currentDate = _currentDate.AddDays(isNext ? Days : -Days);
		StateHasChanged();
	}
	DateTime StartOfWeek()
	{
		return _currentDate.StartOfWeek(DayOfWeek.Monday);
	}

    public string SearchStringText = String.Empty;

    public void OnSearchEmployeeOrEntryClick()
    { }
}

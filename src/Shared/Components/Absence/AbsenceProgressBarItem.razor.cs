/*
 * Renders one day column of an absence progress list, made of the day number and a bar whose
 * height shows how far the worked time is from an eight-hour day. Clicking the column raises
 * SelectedDateChanged with the item's date, and the parent passes SelectedDate back in to mark the
 * selected column. Data attributes flag the selected, weekend, worked and overtime states for
 * styling.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Absence;
using DorlaBex.Dalrevo;
using System.Globalization;

namespace DorlaBex.Shared.Components.Absence
{
	public class AbsenceProgressBarItem : ComponentBase
	{
		[Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
		[Parameter] public required DorlaBex.Shared.Models.Absence.AbsenceProgressBarItem Item { get; set; }
		[Parameter] public DateTime SelectedDate { get; set; } = default!;
		[Parameter] public EventCallback<DateTime> SelectedDateChanged { get; set; }

		/// <summary>
		/// Reference day in hours; both the overtime check and the height scale measure against 8 ×
		/// 60 = 480 minutes.
		/// </summary>
		const int WorkTime = 8;
		/// <summary>
		/// Nonzero heights below this percentage are raised to it.
		/// </summary>
		const int MinPercentage = 10;
		/// <summary>
		/// Heights are capped at this percentage.
		/// </summary>
		const int MaxPercentage = 85;


		private async Task OnSelectionChanged(DateTime item)
		{
			await SelectedDateChanged.InvokeAsync(item);
		}
		/// <summary>
		/// Formats fractional hours as h:mm, for example 7.5 becomes "7:30"; TimeSpan.Hours drops
		/// whole days, so 25.0 gives "1:00".
		/// </summary>
		private static string ConvertWorkTimeDoubleToString(double workedTime)
		{
			TimeSpan timespan = TimeSpan.FromHours(workedTime);
			int hours = timespan.Hours;
			int minuteInt = timespan.Minutes;
			string minuteString = minuteInt > 9 ? minuteInt.ToString() : "0" + minuteInt.ToString();
			return $"{hours}:{minuteString}";

		}
		private static string IsOvertime(int workedHours, int workedMinutes)
		{
			// Adds minutes modulo 60 to the hours. For example, 8 h 1 min is 481 minutes, which is
			// more than 480 and counts as overtime, while exactly 8:00 does not.
			int workSum = workedHours * 60 + workedMinutes % 60;
			return (workSum > (WorkTime * 60)).ConvertToCssString();
		}
		/// <summary>
		/// The height is the absolute gap from 480 minutes as a share of 480. For example, 6:00
		/// gives -120, so 25%; 8:00 gives "0%"; 8:12 gives 2.5%, which is raised to 10%; 20:00
		/// gives 150%, which is capped at 85%.
		/// </summary>
		private static string ConvertWorkedTimeToHeight(int workedHours, int workedMinutes)
		{
			double workSum = workedHours * 60 + workedMinutes;
			workSum -= WorkTime * 60;
			double workedPercentage = Math.Abs(((workSum / 480) * 100));
			workedPercentage = workedPercentage < MinPercentage && workedPercentage != 0 ? MinPercentage : workedPercentage < MaxPercentage ? workedPercentage : MaxPercentage;
			// Invariant culture keeps "." as the decimal separator in the CSS value, for example
			// "12.5%", whatever the UI culture is.
			return workedPercentage.ToString(CultureInfo.InvariantCulture) + "%";
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			bool isWeekend = Item.Date.DayOfWeek == DayOfWeek.Saturday || Item.Date.DayOfWeek == DayOfWeek.Sunday;

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-absence-progress-list-item");
			// Compares the formatted dates, so the time of day on either value does not affect
			// selection.
			builder.AddAttribute(2, "data-selected", (Item.Date.ToString("yyyy-MM-dd") == SelectedDate.ToString("yyyy-MM-dd")).ConvertToCssString());
			builder.AddAttribute(3, "data-weekend", isWeekend.ConvertToCssString());
			builder.AddAttribute(4, "data-worked", (Item.WorkedHours != 0 || Item.WorkedMinutes != 0).ConvertToCssString());
			builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSelectionChanged(Item.Date)));
			builder.AddContent(6, Item.Date.ToString("dd"));
			builder.AddMarkupContent(7, "\r\n\r\n\t");

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "pdm-absence-progress-bar");
			// Days without worked time get an empty bar with no time text.
			if (Item.WorkedHours > 0 || Item.WorkedMinutes > 0)
			{
				string height = ConvertWorkedTimeToHeight(Item.WorkedHours, Item.WorkedMinutes);

				builder.OpenElement(10, "div");
				builder.AddAttribute(11, "class", "pdm-absence-progress");
				builder.AddAttribute(12, "style", "--height: " + height);
				builder.OpenElement(13, "div");
				builder.AddAttribute(14, "class", "pdm-absence-progress-bar-border-top");
				builder.AddAttribute(15, "data-overtime", IsOvertime(Item.WorkedHours, Item.WorkedMinutes));
				builder.CloseElement();
				builder.AddMarkupContent(16, "\r\n\r\n\t\t\t\t");
				builder.OpenElement(17, "div");
				builder.AddAttribute(18, "class", "pdm-absence-progress-bar-background");
				// Exactly eight hours gives a height of "0%", so data-resized becomes false only
				// for that case.
				builder.AddAttribute(19, "data-resized", (height != "0%").ConvertToCssString());
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "pdm-absence-progress-bar-text");
				builder.AddContent(22, Item.WorkedHours.ToString("D2") + ":" + Item.WorkedMinutes.ToString("D2"));
				builder.CloseElement();
			}
			else
			{
				builder.AddMarkupContent(23, "<div class=\"pdm-absence-progress\"><div class=\"pdm-absence-progress-bar-background\"></div></div>");
			}
			builder.CloseElement();

			builder.CloseElement();
		}

	}
}

/*
 * Plain data holder for one extra-cost line. Nothing here computes TotalCosts or ties it to Amount
 * and the unit prices.
 */
using System;
namespace DorlaBex.Shared.Views.Absence
{
	public class AbsenceExtraCost
	{
		public string? Id { get; set; }

		/// <summary>
		/// Defaults to the local date and time at construction, including the time of day.
		/// </summary>
		public DateTime Date { get; set; } = DateTime.Now;

		public String ProjectTitle { get; set; } = String.Empty;

		public String ExtraCostType { get; set; } = String.Empty;

		public double Amount { get; set; } = 0;

		public String Unit { get; set; } = String.Empty;

		public double VAT { get; set; } = 19;

		public double GrossUnitPrice { get; set; } = 0;

		public double NetUnitPrice { get; set; } = 0;

		public double TotalCosts { get; set; } = 0;
	}
}

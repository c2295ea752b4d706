using System.Diagnostics;
using System.Text.Json.Serialization;
using MailServiceModels;

namespace DorlaBex.Shared.Models.MailService
{
    /// <summary>
    /// Specifies the <see cref="CalendarResultObject"/> class.
    /// </summary>
	[DebuggerDisplay("Success (wether the operation was successful or not) = {Succcess}, List of emails = { mailDataForView}")]
	public class CalendarResultObject
	{
		/// <summary>
		/// Success bool.
		/// </summary>
		/// <value>Bool that tells if the operation failed or not.</value>
		public bool Success { get; set; } = false;

		/// <summary>
		/// The List of calendars.
		/// </summary>
		[JsonInclude]
		[JsonPropertyName("calendars")]
		[JsonPropertyOrder(1)]
		public List<CalendarModel>? Calendars { get; set; }
	}
}

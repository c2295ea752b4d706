using Microsoft.Graph.Models;

namespace MailServiceModels.DTO;

/// <summary>
/// A calendar event as the service sends it. Start and End carry the date text with its time zone
/// (for example "UTC"), as in Microsoft Graph.
/// </summary>
public class CalendarEventDTO
{
    public string Id { get; set; }

    public string Subject { get; set; }

    public DateTimeTimeZone Start { get; set; }

    public DateTimeTimeZone End { get; set; }

    public Location Location { get; set; }

    public string Body { get; set; }

    public bool IsAllDay { get; set; }

    public int EventType { get; set; }

    /// <summary>
    /// The attendee addresses as the scheduler's multi-resource key.
    /// </summary>
    public string AllAttendeeAddressesAsXMLKeysForResources { get; set; }
}

namespace MailServiceModels;

/// <summary>
/// An attendee of a calendar event; the address is its resource key in the scheduler.
/// </summary>
public class CalendarEventAttendee
{
    public string Address { get; set; }

    public string Name { get; set; }
}

namespace MailServiceModels;

/// <summary>
/// A calendar of the calendar account; Content holds sub-calendars for the tree view.
/// </summary>
public class CalendarModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string IconCssClass { get; set; }

    public List<CalendarModel> Content { get; set; }
}

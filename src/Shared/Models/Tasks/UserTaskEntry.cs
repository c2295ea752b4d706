namespace DorlaBex.Shared.Models.Tasks;

/// <summary>
/// The model for a row in the user task list.
/// </summary>
public class UserTaskEntry
{
    /// <summary>
    /// Gets or sets, whether the row is expanded or not.
    /// </summary>
    public bool IsExpanded { get; set; } = false;

    /// <summary>
    /// Gets or sets the user.
    /// </summary>
    public string User { get; set; }

    /// <summary>
    /// Gets or sets the list of tasks for the given user.
    /// </summary>
    public List<TaskEntry> Tasks { get; set; }
}

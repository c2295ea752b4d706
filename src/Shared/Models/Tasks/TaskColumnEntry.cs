namespace DorlaBex.Shared.Models.Tasks;

/// <summary>
/// The model for a column in the task board.
/// </summary>
public class TaskColumnEntry
{
    /// <summary>
    /// Gets or sets the status of the column.
    /// </summary>
    public ETaskStatus Status { get; set; }

    /// <summary>
    /// Gets or sets the list of tasks for the given status.
    /// </summary>
    public List<TaskEntry> Tasks { get; set; }
}

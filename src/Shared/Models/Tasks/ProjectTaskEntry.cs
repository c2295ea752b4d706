using DorlaBex.Shared.Models.Absence;
namespace DorlaBex.Shared.Models.Tasks;

/// <summary>
/// The model for a row in the project task list.
/// </summary>
public class ProjectTaskEntry
{
    /// <summary>
    /// Gets or sets, whether the row is expanded or not.
    /// </summary>
    public bool IsExpanded { get; set; } = false;

    /// <summary>
    /// Gets or sets the project.
    /// </summary>
    public Absence.Project Project { get; set; }

    /// <summary>
    /// Gets or sets the list of tasks for the given project.
    /// </summary>
    public List<TaskEntry> Tasks { get; set; }
}

namespace DorlaBex.Shared.Models.Tasks;

/// <summary>
/// The model for a comment on a task, with its answers.
/// </summary>
public class TaskComment
{
    public string Comment { get; set; } = string.Empty;

    public string User { get; set; } = string.Empty;

    public DateTime CreatedAt { get; set; }

    public List<TaskComment> Answers { get; set; } = [];
}

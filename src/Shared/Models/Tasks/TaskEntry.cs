using System.ComponentModel.DataAnnotations;

using DorlaBex.Shared.Attributes;

namespace DorlaBex.Shared.Models.Tasks;

public class TaskEntry
{
    /// <summary>
    /// A new Guid is generated for every instance, including deserialized ones unless the payload
    /// supplies Id.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();
    [Required]
    public Absence.Company Company { get; set; } = new() { Name = string.Empty };

    [Required]
    public Absence.Project Project { get; set; } = new() { Name = string.Empty };
    
    [Required]
    [TestDataType("LongText", 150)]
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// A length of 0 is passed here, while Description uses 150.
    /// </summary>
    [Required]
    [TestDataType("ShortText", 0)]
    public string Headline { get; set; } = string.Empty;

    [Required]
    public ETaskStatus Status { get; set; } = ETaskStatus.NotStarted;
    
    [Required]
    public ETaskPriority Priority { get; set; } = ETaskPriority.Medium;
    
    public List<File> Files { get; set; } = [];

    public DateOnly? DueDateAt { get; set; }

    public DateOnly? DoneDateAt { get; set; }

    /// <summary>
    /// The employee that created the task.
    /// </summary>
    public string AssignedBy { get; set; } = string.Empty;
    
    /// <summary>
    /// The employee that the task has been assigned to.
    /// </summary>
    public string AssignedTo { get; set; }

    /// <summary>
    /// The id of the order, that the task has been assigned to.
    /// </summary>
    public int OrderId { get; set; }

    /// <summary>
    /// Set from local time when the object is created.
    /// </summary>
    public DateOnly LastChangedAt { get; set; } = DateOnly.FromDateTime(DateTime.Now);
    public List<TaskComment> Comments { get; set; } = [];
}

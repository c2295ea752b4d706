/*
 * Task states from NotStarted (0) through Aborted (4), in declared order.
 */
namespace DorlaBex.Shared.Models.Tasks;

public enum ETaskStatus
{
    NotStarted,
    InProgress,
    InReview,
    Done,
    Aborted
}

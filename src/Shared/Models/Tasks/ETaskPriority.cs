/*
 * Task priorities in ascending order: Low (0), Medium (1), High (2).
 */
namespace DorlaBex.Shared.Models.Tasks;

public enum ETaskPriority
{
    Low,
    Medium,
    High
}

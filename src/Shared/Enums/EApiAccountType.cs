/*
 * Two API account kinds: Mail (0) and Calendar (1).
 */
namespace DorlaBex.Shared.Enums;

public enum EApiAccountType
{
    Mail,
    Calendar
}

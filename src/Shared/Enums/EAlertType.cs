/*
 * Four alert kinds with ordinals 0 to 3, Success first.
 */
namespace DorlaBex.Shared.Enums;

public enum EAlertType
{
    Success,
    Error,
    Info,
    Warning
}

/*
 * Log levels in declared order Debug, Info, Error, Warning, ordinals 0 to 3.
 */
namespace DorlaBex.Shared.Enums;

public enum ELogLevel
{
    Debug,
    Info,
    Error,
    Warning
}

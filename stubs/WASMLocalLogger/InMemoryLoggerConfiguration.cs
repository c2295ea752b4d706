// Stand-in for WASMLocalLogger.InMemoryLoggerConfiguration: the lowest level kept and a CSS class per level.
using Microsoft.Extensions.Logging;

namespace WASMLocalLogger;

public class InMemoryLoggerConfiguration
{
    public LogLevel LogLevel { get; set; } = LogLevel.Information;
    public string CssClassTrace { get; set; } = "";
    public string CssClassDebug { get; set; } = "";
    public string CssClassInformation { get; set; } = "";
    public string CssClassWarning { get; set; } = "";
    public string CssClassError { get; set; } = "";
    public string CssClassCritical { get; set; } = "";

    public string CssClassFor(LogLevel level) => level switch
    {
        LogLevel.Trace => CssClassTrace,
        LogLevel.Debug => CssClassDebug,
        LogLevel.Information => CssClassInformation,
        LogLevel.Warning => CssClassWarning,
        LogLevel.Error => CssClassError,
        _ => CssClassCritical,
    };
}

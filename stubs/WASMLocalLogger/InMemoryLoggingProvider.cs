// Stand-in for WASMLocalLogger.InMemoryLoggingProvider: writes each message that passes the configured level into the InMemoryLog.
using Microsoft.Extensions.Logging;

namespace WASMLocalLogger;

public class InMemoryLoggingProvider(InMemoryLog log, InMemoryLoggerConfiguration configuration) : ILoggerProvider
{
    public ILogger CreateLogger(string categoryName) => new InMemoryLogger(categoryName, log, configuration);

    public void Dispose() { }

    private sealed class InMemoryLogger(string category, InMemoryLog log, InMemoryLoggerConfiguration configuration) : ILogger
    {
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None && logLevel >= configuration.LogLevel;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            if (!IsEnabled(logLevel)) return;
            var text = formatter(state, exception) + (exception == null ? "" : " " + exception);
            log.Add($"<span class=\"{configuration.CssClassFor(logLevel)}\">{DateTime.Now:HH:mm:ss} [{logLevel}] {category}: {System.Net.WebUtility.HtmlEncode(text)}</span>");
        }
    }
}

using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Utils;

/// <summary>
/// Every level goes to the console, with no filtering; Debug lines are always written.
/// </summary>
public static class Logger
{
    /// <summary>
    ///     Gibt Log für Info aus
    /// </summary>
    /// <param name="message">Inhalt des Log</param>
    public static void Info(string message)
    {
        WriteMessage(ELogLevel.Info, message);
    }

    /// <summary>
    ///     Gibt Log für Fehler aus
    /// </summary>
    /// <param name="message">Inhalt des Log</param>
    public static void Error(string message)
    {
        WriteMessage(ELogLevel.Error, message);
    }

    /// <summary>
    ///     Gibt Log für Warnungen aus
    /// </summary>
    /// <param name="message">Inhalt des Log</param>
    public static void Warning(string message)
    {
        WriteMessage(ELogLevel.Warning, message);
    }

    /// <summary>
    ///     Gibt Log für Debug aus
    /// </summary>
    /// <param name="message">Inhalt des Log</param>
    public static void Debug(string message)
    {
        WriteMessage(ELogLevel.Debug, message);
    }

    /// <summary>
    ///     Gibt den Namen der Methode und der Message und der Klasse in die Log aus
    /// </summary>
    public static void ClassInfo(string methodName, string className, string message = "---")
    {
        // For example, ClassInfo("Load", "Home") writes "Methode[Load] aus Klasse[Home] mit
        // Message[---]".
        WriteMessage(ELogLevel.Info,
            $"Methode[{methodName}] aus Klasse[{className}] mit Message[{message}]");
    }

    /// <summary>
    ///     Schreibt die Lognachricht auf die Console
    /// </summary>
    private static void WriteMessage(ELogLevel level, string message)
    {
        // The timestamp uses the current culture's default format. Enum.GetName returns null for
        // an undefined level, which leaves the brackets empty.
        Console.WriteLine($"{DateTime.Now} [{Enum.GetName(typeof(ELogLevel), level)}] --> {message}");
    }
}

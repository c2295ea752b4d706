// Stand-in for WASMLocalLogger.InMemoryLog: keeps the log lines in memory and tells listeners of each new one.
namespace WASMLocalLogger;

public class InMemoryLog
{
    private readonly List<string> _lines = [];

    public IEnumerable<string> Log
    {
        get { lock (_lines) return _lines.ToList(); }
    }

    public event Action? OnChange;

    public void Add(string line)
    {
        lock (_lines) _lines.Add(line);
        OnChange?.Invoke();
    }
}

// Stand-in for the DevExpress ListSearchMode enum, written from the app's callers.
// 0 (no named value, the default) means no search; AutoSearch filters the list while the user types.
namespace DevExpress.Blazor;

public enum ListSearchMode
{
    AutoSearch = 1
}

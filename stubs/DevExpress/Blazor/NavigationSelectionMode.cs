// Stand-in for the DevExpress NavigationSelectionMode enum, written from the app's callers.
// The app writes (NavigationSelectionMode)1, so Single is 1; 0 (no named value, the default) means no selection.
namespace DevExpress.Blazor;

public enum NavigationSelectionMode
{
    Single = 1
}

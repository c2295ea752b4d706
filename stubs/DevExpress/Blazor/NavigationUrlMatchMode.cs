// Stand-in for the DevExpress NavigationUrlMatchMode enum, written from the app's callers.
// The app writes (NavigationUrlMatchMode)3, so Exact is 3: an item is selected when its NavigateUrl equals
// the current location's path. 0 (no named value, the default) means URLs are not matched.
namespace DevExpress.Blazor;

public enum NavigationUrlMatchMode
{
    Exact = 3
}

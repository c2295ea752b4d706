// Stand-in for the DevExpress TabClickEventArgs (DxTab.Click), written from the app's callers,
// which read no member of it.
namespace DevExpress.Blazor;

public class TabClickEventArgs : EventArgs
{
}

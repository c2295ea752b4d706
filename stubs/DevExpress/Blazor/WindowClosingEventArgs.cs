// Stand-in for the DevExpress WindowClosingEventArgs (DxWindow.Closing), written from the app's callers,
// which read no member of it.
namespace DevExpress.Blazor;

public class WindowClosingEventArgs : EventArgs
{
}

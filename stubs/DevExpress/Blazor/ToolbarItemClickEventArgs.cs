// Stand-in for the DevExpress ToolbarItemClickEventArgs (DxToolbarItem.Click), written from the app's
// callers, which read no member of it.
namespace DevExpress.Blazor;

public class ToolbarItemClickEventArgs : EventArgs
{
}

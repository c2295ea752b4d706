// Stand-in for the DevExpress PopupClosedEventArgs (DxPopup.Closed), written from the app's callers,
// which read no member of it.
namespace DevExpress.Blazor;

public class PopupClosedEventArgs : EventArgs
{
}

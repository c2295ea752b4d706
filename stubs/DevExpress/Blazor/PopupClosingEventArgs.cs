// Stand-in for the DevExpress PopupClosingEventArgs (DxPopup.Closing), written from the app's callers:
// setting Cancel keeps the popup open.
namespace DevExpress.Blazor;

public class PopupClosingEventArgs : EventArgs
{
    public bool Cancel { get; set; }
}

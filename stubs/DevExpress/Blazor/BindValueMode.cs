// Stand-in for the DevExpress BindValueMode enum, written from the app's callers.
// OnLostFocus (the default) raises the value-changed event when the editor loses focus, OnInput on every keystroke.
namespace DevExpress.Blazor;

public enum BindValueMode
{
    OnLostFocus,
    OnInput
}

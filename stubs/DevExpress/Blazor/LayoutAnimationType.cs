// Stand-in for the DevExpress LayoutAnimationType enum, written from the app's callers (DxTreeView.AnimationType).
// "Transitions" is not in DevExpress' documentation; the app uses it (Calendar.razor), so it exists here.
namespace DevExpress.Blazor;

public enum LayoutAnimationType
{
    None,
    Slide,
    Transitions
}

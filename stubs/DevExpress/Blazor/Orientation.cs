// Stand-in for the DevExpress Orientation enum, written from the app's callers.
namespace DevExpress.Blazor;

public enum Orientation
{
    Horizontal,
    Vertical
}

// Stand-in for the DevExpress CaptionPosition enum, written from the app's callers.
// Horizontal (the default) puts a form layout item's caption to the left of its content, Vertical above it.
namespace DevExpress.Blazor;

public enum CaptionPosition
{
    Horizontal,
    Vertical
}

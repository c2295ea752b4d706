// Stand-in for the DevExpress ButtonRenderStyleMode enum, written from the app's callers.
namespace DevExpress.Blazor;

public enum ButtonRenderStyleMode
{
    Contained,
    Text
}

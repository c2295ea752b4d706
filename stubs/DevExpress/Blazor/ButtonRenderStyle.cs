// Stand-in for the DevExpress ButtonRenderStyle enum, written from the app's callers.
namespace DevExpress.Blazor;

public enum ButtonRenderStyle
{
    Primary,
    Secondary,
    Info,
    Link,
    Danger
}

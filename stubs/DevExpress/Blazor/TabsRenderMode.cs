// Stand-in for the DevExpress TabsRenderMode enum, written from the app's callers.
// 0 (no named value, the default) renders only the active tab's content; OnDemand renders a tab's content
// when it is first activated and keeps it (hidden) afterwards, so its state survives tab switches.
namespace DevExpress.Blazor;

public enum TabsRenderMode
{
    OnDemand = 1
}

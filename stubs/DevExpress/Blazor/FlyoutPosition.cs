// Stand-in for the DevExpress FlyoutPosition enum, written from the app's callers.
// The app writes the value both as FlyoutPosition.TopRight and as (FlyoutPosition)8, so TopRight is 8:
// the flyout opens above its place in the markup, extending to the right.
namespace DevExpress.Blazor;

public enum FlyoutPosition
{
    TopRight = 8
}

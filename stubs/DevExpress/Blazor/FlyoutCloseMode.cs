// Stand-in for the DevExpress FlyoutCloseMode enum, written from the app's callers.
// The app writes the value both as FlyoutCloseMode.Button and as (FlyoutCloseMode)1, so Button is 1:
// the flyout closes through the close button in its header.
namespace DevExpress.Blazor;

public enum FlyoutCloseMode
{
    Button = 1
}

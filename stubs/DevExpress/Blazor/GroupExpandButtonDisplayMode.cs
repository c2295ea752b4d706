// Stand-in for the DevExpress GroupExpandButtonDisplayMode enum, written from the app's callers.
// Hidden (the default) gives a form layout group no expand button, so it cannot be collapsed;
// Start shows the button before the caption.
namespace DevExpress.Blazor;

public enum GroupExpandButtonDisplayMode
{
    Hidden = 0,
    Start = 1
}

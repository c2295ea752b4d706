// Stand-in for the DevExpress SizeMode enum, written from the app's callers.
namespace DevExpress.Blazor;

public enum SizeMode
{
    Small,
    Medium
}

// Stand-in for the DevExpress BootstrapVersion enum, written from the app's callers (Program.cs).
namespace DevExpress.Blazor;

public enum BootstrapVersion
{
    v5
}

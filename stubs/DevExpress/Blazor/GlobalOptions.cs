// Stand-in for the DevExpress global options configured in AddDevExpressBlazor (Program.cs).
// Written from the app's callers.
namespace DevExpress.Blazor;

public class GlobalOptions
{
    public BootstrapVersion BootstrapVersion { get; set; }
    public SizeMode SizeMode { get; set; }
}

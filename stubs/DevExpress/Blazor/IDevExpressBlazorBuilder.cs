// Stand-in for the DevExpress builder returned by AddDevExpressBlazor (Program.cs chains .AddSpellCheck on it).
// Written from the app's callers.
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.Blazor;

public interface IDevExpressBlazorBuilder
{
    /// <summary>The service collection the library was registered in (used by chained registrations).</summary>
    IServiceCollection Services { get; }
}

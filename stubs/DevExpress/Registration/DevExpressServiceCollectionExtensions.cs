// Stand-in for DevExpress' service registration extension methods (AddDevExpressBlazor,
// AddDevExpressServerSideBlazorReportViewer), written from the app's caller (Program.cs).
// DevExpress puts them in Microsoft.Extensions.DependencyInjection, which is where Program.cs finds them.
using DevExpress.Blazor;

namespace Microsoft.Extensions.DependencyInjection;

public static class DevExpressServiceCollectionExtensions
{
    /// <summary>Registers the stand-in component library and its global options.</summary>
    public static IDevExpressBlazorBuilder AddDevExpressBlazor(this IServiceCollection services, Action<GlobalOptions> configure = null)
    {
        var options = new GlobalOptions();
        configure?.Invoke(options);
        services.AddSingleton(options);
        return new DevExpressBlazorBuilder(services);
    }

    /// <summary>
    /// Registers the report viewer. The stand-in has no server-side reporting back end, so there is nothing
    /// to add beyond a marker that the registration was made.
    /// </summary>
    public static IServiceCollection AddDevExpressServerSideBlazorReportViewer(this IServiceCollection services)
    {
        services.AddSingleton<ReportViewerRegistration>();
        return services;
    }

    private sealed class DevExpressBlazorBuilder : IDevExpressBlazorBuilder
    {
        public DevExpressBlazorBuilder(IServiceCollection services) => Services = services;
        public IServiceCollection Services { get; }
    }
}

/// <summary>Marker service recording that AddDevExpressServerSideBlazorReportViewer was called.</summary>
internal sealed class ReportViewerRegistration
{
}

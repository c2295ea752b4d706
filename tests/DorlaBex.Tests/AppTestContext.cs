using Bunit;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Account;
using DorlaBex.Shared.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using WASMLocalLogger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorlaBex.Tests;

/// <summary>The stub server, started once in-process on a free loopback port.</summary>
public static class TestServer
{
    private static readonly Lazy<string> _url = new(() =>
    {
        var app = PdmServer.StubServer.Create(["--urls", "http://127.0.0.1:0"]);
        app.StartAsync().GetAwaiter().GetResult();
        return app.Urls.First();
    });

    public static string Url => _url.Value;
}

/// <summary>
/// A bUnit context with the services registered and the configuration defaults set as Program does, pointed at the stub
/// server, with the static hooks Program sets after Build, and an empty localStorage.
/// </summary>
public class AppTestContext : BunitContext
{
    public readonly List<Alert> Alerts = [];

    public AppTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        JSInterop.Setup<string>("localStorage.getItem", _ => true)
            .SetResult(null!);
        JSInterop.Setup<BrowserDimension>("getDimensions", _ => true).SetResult(new BrowserDimension { Width = 1400, Height = 900 });

        DataService.SWebServerUrl = TestServer.Url;
        DataService.User = null;
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["apiUrl"] = TestServer.Url,
            ["GraphMailUrl"] = TestServer.Url,
            ["GraphCalendarUrl"] = TestServer.Url,
        }).Build());
        Program.RegisterServices(Services);
        Program.SetConfigurationDefaults();
        Services.AddSingleton(new InMemoryLog());
        Services.AddLocalization();
        Services.AddDevExpressBlazor(_ => { });

        DataService.NavigationManager = Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
        DataService.AlertService = Services.GetRequiredService<IAlertService>();
        UiService.AlertService = DataService.AlertService;
        UiService.DrawerService = Services.GetRequiredService<DrawerService>();
        UiService.NavigationService = Services.GetRequiredService<NavigationService>();
        DataService.AlertService.AlertSubject.Subscribe(new Shared.Reactive.Observer<Alert>(Alerts.Add));
    }

    /// <summary>Retries an assertion until it passes (for work that ends outside a render, e.g. a navigation).</summary>
    public static async Task Eventually(Action assertion, int timeoutMs = 5000)
    {
        for (var waited = 0; ; waited += 50)
        {
            try { assertion(); return; }
            catch when (waited < timeoutMs) { await Task.Delay(50); }
        }
    }

    /// <summary>
    /// Finds an element and clicks it in one step on the renderer's dispatcher, so no render in
    /// between can take the element's handler away (a grid that focuses a row after its render).
    /// </summary>
    public void ClickFound(Func<AngleSharp.Dom.IElement> find) =>
        Renderer.Dispatcher.InvokeAsync(() => find().Click()).GetAwaiter().GetResult();

    public IAccountService Account => Services.GetRequiredService<IAccountService>();

    /// <summary>Logs in through the app's own account service against the stub's users.</summary>
    public async Task LoginAsync(string username = "mmuster", string password = "Start123!")
    {
        await Account.Login(new Login { Username = username, Password = password });
    }
}

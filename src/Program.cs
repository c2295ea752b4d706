/*
 * Starts the Blazor WebAssembly client by registering logging, root components, app services, two
 * HttpClient factories, DevExpress components, MSAL sign-in and localization, then building the
 * host. Services can only be resolved after the build, so the builder and host are handed to the
 * global service at that point. The culture and configuration defaults are set next, and static
 * service references on DataService and UiService are filled from the container. The account
 * service is initialized last, and then the host runs.
 */
using DevExpress.Blazor;
using DevExpress.Blazor.Configuration;
using DevExpress.Blazor.RichEdit.SpellCheck;
using DevExpress.XtraPrinting;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Configuration;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using System.Net.Http;
using WASMLocalLogger;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Authentication.WebAssembly.Msal;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared;
using DorlaBex.Dalrevo;

namespace DorlaBex
{
    public class Program
    {
        // for consuming API
        private static readonly string[] AuthorizedUrls = {
                "https://graph.microsoft.com/v1.0"
        };

        /// <summary>
        /// Handed to the Graph authorization handler together with AuthorizedUrls; MSAL's default
        /// token scope in Main names the same permission in its full Graph URI form.
        /// </summary>
        private static readonly string[]
            Scopes = { "User.Read" };

        public static async Task Main(string[] args)
        {
          Logger.Info("Application started");  
         
          var builder = WebAssemblyHostBuilder.CreateDefault(args);
          
          // A missing apiUrl entry leaves the static URL as an empty string rather than null.
          DataService.SWebServerUrl = builder.Configuration["apiUrl"] ?? "";

            RegisterLogging(builder);
            
            // App mounts into the element matched by the #app selector, and HeadOutlet is appended
            // after the head content.
            builder.RootComponents.Add<App>("#app");
            builder.RootComponents.Add<HeadOutlet>("head::after");

            RegisterServices(builder.Services);
            
            Logger.Info("Register HttpClient");
            // This client has a fixed base address that does not follow the apiUrl value read
            // above.
            builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri("https://pdm-api.example:7120/") });
            
            RegisterDevExpress(builder);

            //Add authentification for MS Graph
            builder.Services.AddMsalAuthentication(options =>
            {
                // Values from the AzureAd configuration section fill the MSAL authentication
                // options.
                builder.Configuration.Bind("AzureAd", options.ProviderOptions.Authentication);
                options.ProviderOptions.DefaultAccessTokenScopes.Add("https://graph.microsoft.com/User.Read");

            });

            // This is registered after the plain client, so injecting HttpClient resolves this
            // factory, because the container returns the last registration for a single service.
            builder.Services.AddScoped(sp => {
                
                var handler = sp.GetRequiredService<AuthorizationMessageHandler>();
                // A delegating handler needs an inner handler to send requests; without one,
                // sending would throw.
                handler.InnerHandler = new HttpClientHandler(); 
                // Tokens for Scopes are attached only to requests whose address starts with one of
                // AuthorizedUrls.
                handler.ConfigureHandler(
                                        authorizedUrls: AuthorizedUrls,
                                        scopes: Scopes);

                var client = new HttpClient(handler);
                // Set timeout to 3 minutes (since email requests may take longer to complete)
                client.Timeout = TimeSpan.FromMinutes(3);
                return client;
            });

            builder.Services.AddLocalization();


            var host = builder.Build();
            
            // The singleton global service keeps both the builder and the host, so later code can
            // reach them.
            var gs= host.Services.GetRequiredService<IGlobalService>();
            gs.BuilderReference = builder;
            gs.HostReference= host;

            await host.SetDefaultCulture();

            // Runs after the culture setup; the defaults replace any values already stored under
            // the same keys.
            SetConfigurationDefaults();

            
            //IGlobalService Workaround fuer DataService. Aktuell hier in der Main aktiv. 
            DataService.NavigationManager = host.Services.GetRequiredService<NavigationManager>();
            // These static properties are filled only now because they come from the built
            // container; code that reads them before this point does not see these instances.
            DataService.AlertService = host.Services.GetRequiredService<IAlertService>();

            UiService.AlertService = host.Services.GetRequiredService<IAlertService>();
            UiService.DrawerService = host.Services.GetRequiredService<DrawerService>();
            UiService.NavigationService = host.Services.GetRequiredService<NavigationService>();

            // The stored session is back before the first route is checked.
            await InitializeUser(host);

            await host.RunAsync();
        }
         
        

        /// <summary>
        /// The configuration defaults the app starts with (log-in flags, list and file viewer limits).
        /// </summary>
        internal static void SetConfigurationDefaults()
        {
            // The four log-in keys go in through one dictionary call and one rebuild;
            // GetConfiguration<bool> on LoginSettings:GraphMail then converts "False" to false,
            // and the counters read as 0 with GetConfiguration<int>.
            IDictionary<string, string> pdmInitialData = new Dictionary<string, string>
            {
                { "LoginSettings:GraphMail", "False" },
                { "LoginSettings:GraphMailCounter", "0" },
                { "LoginSettings:GraphCalendar", "False" },
                { "LoginSettings:GraphCalendarCounter", "0" },
            };

            GlobalConfiguration.AddOrUpdateConfiguration(pdmInitialData);

            // Each single-key call rebuilds the whole configuration, and every value is stored as
            // a string, so GetConfiguration<int> on this key turns "14" into 14.
            GlobalConfiguration.AddOrUpdateConfiguration("MaxListElements:LastOpendProjects", "14");
            GlobalConfiguration.AddOrUpdateConfiguration("MaxListElements:FavoritesProjects", "0");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:MaxWindowsCount", "4");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:CoordinatesCalculationMode:Stack:FixDistanceWindows:Horizontal", "30");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:CoordinatesCalculationMode:Stack:FixDistanceWindows:Vertical", "70");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:CoordinatesCalculationMode:Stack:HeightPercentageFirstWindow", "50");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:CoordinatesCalculationMode:Stack:WidthPercentageFirstWindow", "55");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:CoordinatesCalculationMode:SideBySide:Gap:Horizontal", "100");
            GlobalConfiguration.AddOrUpdateConfiguration("FileViewer:CoordinatesCalculationMode:SideBySide:Gap:Vertical", "20");
        }

        private static void RegisterLogging(WebAssemblyHostBuilder builder)
        {
            Logger.Info("Register Logging");
            var myLog = new InMemoryLog();
            // The same InMemoryLog instance is registered and handed to the provider, so
            // components that inject it get the instance the provider was given.
            builder.Services.AddSingleton(myLog);
            // Entries below Warning are filtered out before they reach any provider, including the
            // in-memory one whose own level is set to Information below.
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddProvider(new InMemoryLoggingProvider(myLog, new WASMLocalLogger.InMemoryLoggerConfiguration()
            {
                LogLevel = LogLevel.Information, 
                CssClassTrace = "PDM-Log-Trace",
                CssClassDebug = "PDM-Log-Debug",
                CssClassInformation = "PDM-Log-Information",
                CssClassWarning = "PDM-Log-Warning",
                CssClassError = "PDM-Log-Error",
                CssClassCritical = "PDM-Log-Critical"

            }));
            
        }

        internal static void RegisterServices(IServiceCollection services)
        {
            Logger.Info("Register Services");

            // Singletons keep one instance for the whole app; in WebAssembly the scoped
            // registrations further down behave the same way, because the root scope lasts as long
            // as the app.
            services.AddSingleton<RouterService>();
            services.AddSingleton<SubNavigationService>();
            services.AddSingleton<GlobalSearchService>();
            services.AddSingleton<NavigationService>();


            services.AddSingleton< ProjectService>();
            services.AddSingleton< DrawerService>();
            services.AddSingleton<FinanceService>();
            services.AddSingleton<ContactService>();
            services.AddScoped<GeocodingService>();
            services.AddSingleton<IGlobalService, GlobalService>();
            services.AddScoped<IAccountService, AccountService>();
            services.AddScoped<ISpellCheckerService, SpellCheckerService>();
            services.AddScoped<IAlertService, AlertService>();
            services.AddScoped<IHttpService, HttpService>();
            services.AddScoped<BrowserService>();
            services.AddScoped<UiService>();

            services.AddScoped<ILocalStorageService, LocalStorageService>();
            
        }
       
        private static void RegisterDevExpress(WebAssemblyHostBuilder builder)
        {
            Logger.Info("Register DXBlazor");
            
            // Bootstrap 5 styling and medium size mode apply to the DevExpress components, and
            // spell checking is added with its default options.
            builder.Services.AddDevExpressBlazor(configureOptions => {
                configureOptions.BootstrapVersion = BootstrapVersion.v5; 
                configureOptions.SizeMode = SizeMode.Medium;
            }).AddSpellCheck(spellCheckOptions => {
            });

            builder.Services.AddDevExpressServerSideBlazorReportViewer();

            // This is a static, process-wide PDF setting, so it takes effect for every PDF export,
            // not only for this registration.
            DevExpress.XtraPrinting.PrintingOptions.Pdf.RenderingEngine = XRPdfRenderingEngine.AutoSelect;

        }

        /// <summary>
        /// Resolves the account service from the root provider and waits for its Initialize to
        /// finish before returning.
        /// </summary>
        private static async Task InitializeUser(WebAssemblyHost host)
        {
            Logger.Info("Initialize User");

            var accountService = host.Services.GetRequiredService<IAccountService>();
            await accountService.Initialize();
            
        }
      
    }
   
}

/*
 * App-wide shared state: navigation and list sizes kept as strings, mail and calendar login flags,
 * and references to the WebAssembly host builder and host.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace DorlaBex.Shared.Interfaces;

public interface IGlobalService
{
    string SubNavBarWidth { get; set; }

    string FlyoutNavBarWidth { get; set; }

    string FlyoutNavBarButtonWidth { get; set; }

    string ContentListHeight { get; set; }

    public bool bMailLoggedIn { get; set; }

    public bool bCalendarLoggedIn { get; set; }

    WebAssemblyHostBuilder BuilderReference { get; set; }

    WebAssemblyHost HostReference { get; set; }
}

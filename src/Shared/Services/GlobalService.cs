/*
 * Holds app-wide state behind IGlobalService, including optional references to the WebAssembly
 * host builder and host, layout sizes for the navigation bars and content list, and login flags
 * for mail and calendar.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.JSInterop;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services
{
    public class GlobalService : IGlobalService
    {
        public static long CompileTime = 638676507021944375L;
        public WebAssemblyHostBuilder? BuilderReference { get; set; }
        public WebAssemblyHost? HostReference { get; set; } = null;
        /// <summary>
        /// Sizes are strings with units, such as "220px", not numbers.
        /// </summary>
        public string SubNavBarWidth { get; set; } = "220px";
        public string FlyoutNavBarWidth { get; set; } = "30px";
        public string FlyoutNavBarButtonWidth { get; set; } = "30px";
        public string ContentListHeight { get; set; } = "300px";
        public bool bMailLoggedIn { get; set; } = false;

        public bool bCalendarLoggedIn { get; set; } = false;
        
    }
}

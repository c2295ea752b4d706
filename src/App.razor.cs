/*
 * On first initialization the root component stores its debug flag as text under
 * DebugSettings:IfDefDebug in the shared in-memory configuration, then runs the base
 * initialization.
 */
using Microsoft.Extensions.Configuration;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using System;
using System.Threading.Tasks;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using Microsoft.AspNetCore.Components.Routing;
using DorlaBex;
using Microsoft.JSInterop;

namespace DorlaBex
{
    public partial class App
    {
        /// <summary>
        /// Determines whether the initialized.
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            bool b_IfDefDebug = false;
            //Overwrite setting:
            b_IfDefDebug = false;

            // ToString yields "False", the same casing Program uses for its log-in flags, so
            // GetConfiguration<bool> on this key returns false.
            GlobalConfiguration.AddOrUpdateConfiguration("DebugSettings:IfDefDebug", b_IfDefDebug.ToString());

            await base.OnInitializedAsync();
        }
    }

   
   
}

/*
 * Project detail code-behind that holds only the injected string localizer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System.Runtime.CompilerServices;

namespace DorlaBex.Shared.Views.Projects
{
    public partial class ProjectDetailView : ComponentBase
    {
        /// <summary>
        /// Injection sets this before the lifecycle methods run; null! only silences the nullable
        /// warning.
        /// </summary>
        [Inject]
        private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;
    }
}

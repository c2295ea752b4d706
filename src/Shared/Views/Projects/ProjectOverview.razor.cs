/*
 * Project overview code-behind whose one member is the injected string localizer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Shared.Views.Projects
{
    public partial class ProjectOverview : ComponentBase
    {
        [Inject]
        private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;
    }
}

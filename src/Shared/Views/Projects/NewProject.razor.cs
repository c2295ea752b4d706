/*
 * Code-behind for the new-project view; it only receives the shared string localizer by injection.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Shared.Views.Projects
{
    public partial class NewProjectView : ComponentBase
    {
        [Inject]
        private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;
    }
}

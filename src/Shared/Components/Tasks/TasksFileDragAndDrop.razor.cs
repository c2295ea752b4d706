/*
 * Opens the task file drawer for the selected entry by publishing drawer options through the
 * injected DrawerService's subject.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components.Tasks
{
    public partial class TasksFileDragAndDrop : ComponentBase
    {
        [Parameter]
        public TaskEntry SelectedEntry { get; set; }

        [Inject]
        public DrawerService DrawerService { get; set; } = null!;


        /// <summary>
        /// Passed on to the drawer unchanged, as the same dictionary instance.
        /// </summary>
        [Parameter]
        public required Dictionary<string, object> Options { get; set; }

        /// <summary>
        /// Sends TasksFileDrawer as the component type, with SelectedEntry and Options as its
        /// parameters. The keys are plain strings, so the compiler does not check them against the
        /// drawer component's parameters.
        /// </summary>
        public void OnOpenDrawer()
        {
            DrawerService.DrawerSubject.Next(new DrawerOptions
            {
                Component = typeof(Drawers.TasksFileDrawer),
                Parameters = new Dictionary<string, object>()
                {
                    { "SelectedEntry", SelectedEntry },
                    { "Options", Options }
                }
            });
        }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;
    }
}

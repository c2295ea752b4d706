/*
 * Drawer component whose cancel action reopens TasksAddDrawer through DrawerService, passing on
 * the same entry and the accept and cancel callbacks it received in Options.
 */
using Microsoft.AspNetCore.Components;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components.Drawers
{
    public partial class TasksFileDrawer : ComponentBase
    {
        [Parameter]
        public required TaskEntry SelectedEntry { get; set; }

        /// <summary>
        /// Must hold "OnAccept" and "OnCancel" as EventCallback values; OnCancel casts them
        /// directly, so a missing key or another type throws.
        /// </summary>
        [Parameter]
        public required Dictionary<string, object> Options { get; set; }

        [Inject]
        public DrawerService DrawerService { get; set; } = null!;
        public string SelectedOption = "from-documaps";
        public void OnCancel()
        {
            // Rewraps each callback with this component as receiver before publishing the new
            // drawer options.
            DrawerService.DrawerSubject.Next(
                new DrawerOptions
                {
                    Component = typeof(TasksAddDrawer),
                    Parameters = new Dictionary<string, object>
                    {
                        { "SelectedEntry", SelectedEntry },
                        { "OnAccept", EventCallback.Factory.Create(this, (EventCallback)Options["OnAccept"]) },
                        { "OnCancel", EventCallback.Factory.Create(this, (EventCallback)Options["OnCancel"]) }
                    }
                }
            );
        }


        public void OnAccept()
        {

        }
    }
}

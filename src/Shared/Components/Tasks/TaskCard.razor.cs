/*
 * Shows one task entry as a card and passes click and drag events to the parent through callbacks.
 * Each browser DragEventArgs is paired with the bound Task, so the parent learns which card raised
 * the event. The parent supplies Task and only the callbacks it needs; an EventCallback left unset
 * does nothing when invoked.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models.Tasks;

namespace DorlaBex.Shared.Components.Tasks
{
    public partial class TaskCard : ComponentBase
    {
        [Parameter]
        public EventCallback<TaskEntry> Click { get; set; }

        [Parameter]
        public EventCallback<(DragEventArgs, TaskEntry)> DragStart { get; set; }

        [Parameter]
        public EventCallback<(DragEventArgs, TaskEntry)> Drag { get; set; }

        [Parameter]
        public EventCallback<(DragEventArgs, TaskEntry)> DragOver { get; set; }

        [Parameter]
        public EventCallback<(DragEventArgs, TaskEntry)> DragEnd { get; set; }

        [Parameter]
        public required TaskEntry Task { get; set; }

        public void OnClick()
        {
            // Passes the bound entry itself, so the parent can act on the task without looking it
            // up.
            Click.InvokeAsync(Task);
        }

        public void OnDragStart(DragEventArgs args)
        {
            // Task is read when the event fires, so the tuple holds whichever entry is bound to
            // the card at that moment.
            var eventArgs = (args, Task);
            DragStart.InvokeAsync(eventArgs);
        }

        public void OnDrag(DragEventArgs args)
        {
            var eventArgs = (args, Task);
        }

        public void OnDragOver(DragEventArgs args)
        {
            var eventArgs = (args, Task);
            DragOver.InvokeAsync(eventArgs);
        }

        public void OnDragEnd(DragEventArgs args)
        {
            var eventArgs = (args, Task);
            DragEnd.InvokeAsync(eventArgs);
        }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;
    }
}

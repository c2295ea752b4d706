/*
 * Maps a task's Status parameter to a chip colour and a display label for the component's markup.
 * Both mappings switch on the same Status value, so any listed status gets a colour and a label
 * together.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.Tasks;

namespace DorlaBex.Shared.Components.Tasks
{
    public partial class StatusChip : ComponentBase
    {
        [Parameter]
        public ETaskStatus Status { get; set; }

        /// <summary>
        /// Each of the five listed statuses gets its own colour. Any other value, such as an
        /// integer cast to ETaskStatus, throws ArgumentOutOfRangeException while rendering.
        /// </summary>
        private EColor GetStatusColor()
        {
            return Status switch
            {
                ETaskStatus.NotStarted => EColor.Dark,
                ETaskStatus.InProgress => EColor.Warn,
                ETaskStatus.InReview => EColor.Info,
                ETaskStatus.Done => EColor.Success,
                ETaskStatus.Aborted => EColor.Danger,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Returns fixed English labels and does not go through Localizer. For example, InProgress
        /// gives "In Progress". Unlisted values throw, as in the colour mapping.
        /// </summary>
        private string GetStatusText()
        {
            return Status switch
            {
                ETaskStatus.NotStarted => "Not Started",
                ETaskStatus.InProgress => "In Progress",
                ETaskStatus.InReview => "In Review",
                ETaskStatus.Done => "Done",
                ETaskStatus.Aborted => "Aborted",
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;
    }
}

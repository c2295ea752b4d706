/*
 * Supplies a status column's accent colour from the Status of its bound TaskColumnEntry parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.Tasks;

namespace DorlaBex.Shared.Components.Tasks
{
	public partial class TaskStatusColumn : ComponentBase
	{
		private TaskEntry _taskEntry;

		[Parameter]
		public TaskColumnEntry TaskColumnEntry { get; set; }

		/// <summary>
		/// NotStarted uses Secondary here, where the status chip uses Dark; the other statuses
		/// share the chip's colours. TaskColumnEntry must be set before this runs, and unlisted
		/// statuses throw.
		/// </summary>
		public EColor GetStatusColor()
		{
			return TaskColumnEntry.Status switch
			{
				ETaskStatus.NotStarted => EColor.Secondary,
				ETaskStatus.InProgress => EColor.Warn,
				ETaskStatus.InReview => EColor.Info,
				ETaskStatus.Done => EColor.Success,
				ETaskStatus.Aborted => EColor.Danger,
				_ => throw new ArgumentOutOfRangeException()
			};
		}

		[Inject]
		private IStringLocalizer<Resource> Localizer { get; set; } = null!;
	}
}

/*
 * Popup component whose header shows unless the parent sets ShowHeader to false.
 */
using Microsoft.AspNetCore.Components;
using DorlaBex.Models;

namespace DorlaBex.Shared.Components.Calendar.CalendarLoginPopup;

public partial class CalendarLoginPopup
{
    [Parameter]
    public bool ShowHeader { get; set; } = true;
}

using Microsoft.AspNetCore.Components;
using DorlaBex.Shared.Layouts;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Forms;
using DorlaBex.Shared.Models.Absence;

namespace DorlaBex.Shared.Components.Drawers;

public partial class AbsenceTimeTrackingDrawer
{
    /// <summary>
    /// Edited in place through two-way bindings; the heading shows "EditEntry" only when Id is
    /// non-empty, otherwise "AddEntry".
    /// </summary>
    [Parameter]
    public required AbsenceEntry SelectedEntry { get; set; }

    [Parameter]
    public EventCallback OnCancel { get; set; }

    [Parameter]
    public EventCallback OnAccept { get; set; }

    /// <summary>
    /// The view's lists; each combo box binds to one of them as its Data source.
    /// </summary>
    [Parameter]
    public List<Company>? Customers { get; set; }

    [Parameter]
    public List<AbsenceEntry.AbsenceTicket>? Tickets { get; set; }

    [Parameter]
    public List<Project>? Projects { get; set; }
}

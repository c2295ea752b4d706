/*
 * Backs a drawer for creating or editing a task entry. On initialization it gathers the accept and
 * cancel callbacks into a dictionary and saves the selected entry as a JSON snapshot so it can be
 * restored later.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models.Absence;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components.Drawers;

public partial class TasksAddDrawer : ComponentBase
{
	#region [PROPERTIES]
	[Inject]
	public DrawerService DrawerService { get; set; } = default!;

	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; }
	#endregion
	#region [VARIABLES]
	/// <summary>
	/// Filled once in OnInitializedAsync, with keys named after the callback parameters.
	/// </summary>
	private Dictionary<string, object> _options = default!;
	/// <summary>
	/// The entry as it was when the drawer opened; Discard writes it back.
	/// </summary>
	private string _backup = default!;
	#endregion
	#region [PARAMETERS]
	[Parameter]
	public required TaskEntry SelectedEntry { get; set; } = default!;

	[Parameter]
	public EventCallback OnAccept { get; set; }

	[Parameter]
	public EventCallback OnCancel { get; set; }

	/// <summary>
	/// Set when the drawer edits an existing task; the header then says "EditTask".
	/// </summary>
	[Parameter]
	public bool IsEdit { get; set; }
	#endregion
	
	private readonly IEnumerable<Project> _projects = new List<Project>();
	
	private readonly List<string> _assignees = new()
	{
		"Alex Brandt",
		"Chris Fenwick",
		"Dana Holloway",
		"Eli Marsh",
		"Frankie Lowell",
		"Gale Sutton",
		"Harper Quinn",
		"Jordan Pike",
		"Morgan Reeve"
	};

	private readonly List<Company> _customers =
	[
		new()
		{
			Name = "Fabrikam Holding",
			Image = "Icons/main.png"
		}
	];

	/// <summary>
	/// Blazor calls this only once per component instance, so a later change to the parameters does
	/// not refresh the options or the backup.
	/// </summary>
	protected override Task OnInitializedAsync()
	{
		_options = new Dictionary<string, object>
		{
			{ "OnAccept", OnAccept },
			{ "OnCancel", OnCancel }
		};
		// The serialized string is a snapshot, so later edits to SelectedEntry leave the backup
		// unchanged.
		_backup = Newtonsoft.Json.JsonConvert.SerializeObject(SelectedEntry);

		return base.OnInitializedAsync();
	}
}

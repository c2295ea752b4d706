/*
 * Renders one absence entry as a row: company image and name, project name, an hours:minutes
 * counter with minus and plus buttons, the description with an optional ticket link, and a
 * MenuToggler that receives the given menu items. Both buttons call EditTime. EditTime changes the
 * worked time in 15-minute steps directly on the Item object, carries minutes into or out of
 * hours, and then passes that same object to ItemChanged. The plus step and the plus button's
 * data-disabled attribute both read Item.IsMax.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Absence;

namespace DorlaBex.Shared.Components.Absence;

public class AbsenceEntryItem : ComponentBase
{
	[Parameter]
	public required List<Models.MenuItem> MenuItems {get; set;}

	[Parameter]
	public required AbsenceEntry Item { get; set; }

	[Parameter]
	public required bool IsMax { get; set; }

	[Parameter]
	public EventCallback<AbsenceEntry> ItemChanged { get; set; }

	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = null!;


	/// <summary>
	/// The step is +15 for add, or 0 when Item.IsMax is true, and -15 for subtract. Minutes stay in
	/// 0–59 with at most one carry: 1:45 plus 15 gives 60, which becomes 2:00. 1:00 minus 15 gives
	/// -15, which becomes 0:45. 0:00 minus 15 is clamped to 0:00 rather than going negative.
	/// </summary>
	private async Task EditTime(bool isAdd)
	{
		Item.WorkedMinutes += isAdd ? Item.IsMax ? 0 : 15 : -15;

		if (Item.WorkedMinutes >= 60)
		{
			Item.WorkedMinutes -= 60;
			Item.WorkedHours++;
		}
		else
		{
			if (Item?.WorkedMinutes < 0)
			{
				if (Item.WorkedHours <= 0)
				{
					Item.WorkedHours = 0;
					Item.WorkedMinutes = 0;
				}
				else
				{
					Item.WorkedMinutes += 60;
					Item.WorkedHours--;
				}
			}
		}

		// The parent receives the already-mutated Item, not a copy, so it sees the change even if
		// it ignores the callback value.
		await ItemChanged.InvokeAsync(Item);
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers must stay fixed for each source position across renders, because
		// Blazor's diff matches frames by them. New frames need numbers that are not already in
		// use.
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-absence-entry");

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "pdm-absence-entry-start");
		// The image element is emitted only when the company has a non-empty image path.
		if (!string.IsNullOrEmpty(Item.Company.Image))
		{
			builder.OpenElement(4, "img");
			builder.AddAttribute(5, "alt");
			builder.AddAttribute(6, "class", "pdm-absence-company-image");
			builder.AddAttribute(7, "src", Item.Company.Image);
			builder.CloseElement();
		}
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "pdm-absence-info");
		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "pdm-absence-company-name");
		builder.AddContent(12, Item.Company.Name);
		builder.CloseElement();
		builder.OpenElement(14, "div");
		builder.AddAttribute(15, "class", "pdm-absence-project-name");
		builder.AddContent(16, Item.Project.Name);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(18, "div");
		builder.AddAttribute(19, "class", "pdm-absence-entry-center");
		builder.OpenElement(20, "div");
		builder.AddAttribute(21, "class", "pdm-absence-time-btn");
		builder.OpenElement(22, "i");
		builder.AddAttribute(23, "class", "ph-thin ph-minus");
		// Creating the callback with this as receiver makes the component re-render after EditTime
		// finishes, so the counter text updates.
		builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditTime(false)));
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(26, "div");
		builder.AddAttribute(27, "class", "pdm-absence-entry-center-text");
		// D2 pads to two digits, so 5 hours and 0 minutes shows as 05 : 00.
		builder.AddContent(28, Item.WorkedHours.ToString("D2"));
		builder.AddContent(29, " : ");
		builder.AddContent(30, Item.WorkedMinutes.ToString("D2"));
		builder.CloseElement();

		builder.OpenElement(32, "div");
		builder.AddAttribute(33, "class", "pdm-absence-time-btn");
		// The onclick below is attached whatever this flag says. Adding nothing when Item.IsMax is
		// true happens inside EditTime.
		builder.AddAttribute(34, "data-disabled", BoolExtension.ConvertToCssString(Item.IsMax));
		builder.OpenElement(35, "i");
		builder.AddAttribute(36, "class", "ph-thin ph-plus");
		builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditTime(true)));
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(39, "div");
		builder.AddAttribute(40, "class", "pdm-absence-entry-end");
		builder.OpenElement(41, "div");
		builder.AddAttribute(42, "class", "pdm-absence-description");
		builder.AddContent(43, Item.Description);
		// The ticket title is appended as a link in parentheses only when a ticket is set.
		if (Item.Ticket != null)
		{
			builder.AddContent(44, " (");
			builder.OpenElement(45, "a");
			builder.AddAttribute(46, "href", Item.Ticket.Link);
			builder.AddAttribute(47, "class", "pdm-absence-ticket-link");
			builder.AddContent(48, Item.Ticket.Title);
			builder.CloseElement();
			builder.AddContent(49, ")");
		}
		builder.CloseElement();

		builder.OpenElement(51, "div");
		builder.AddAttribute(52, "class", "pdm-absence-actions");
		builder.OpenComponent<MenuToggler>(53);
		builder.AddComponentParameter(54, "MenuItems", MenuItems);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
	}
}

/*
 * Renders one pause entry row and switches layout on Item.IsAdd. In edit mode a combo box sets the
 * break title, minus and plus icons change the duration in five-minute steps through EditTime, and
 * two buttons either discard the entry by passing its Id to OnCancelPause or commit it by clearing
 * IsAdd. In display mode the title and a MenuToggler fed with MenuItems are shown instead. The
 * component writes title and time straight into the passed Item, so the parent sees those edits
 * without a separate callback.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Absence;
using System.Linq.Expressions;

namespace DorlaBex.Shared.Components.Absence
{
	public class AbsencePauseEntryItem : ComponentBase
	{
		[Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
		[Parameter] public required List<MenuItem> MenuItems { get; set; }
		[Parameter] public required AbsencePauseEntry Item { get; set; }
		[Parameter] public EventCallback<string> OnCancelPause { get; set; }
		/// <summary>
		/// Fixed choices for the combo box; since AllowUserInput is true, the user can also type a
		/// title that is not in this list.
		/// </summary>
		List<string> _types = new List<string>() { "Coffee", "Work from home", "Holiday", "Sick", "Domestic" };
		/// <summary>
		/// Moves the pause by five minutes and handles the carry. Example: 0:55 plus gives 60
		/// minutes, which rolls over to 1:00; 1:00 minus gives -5, which borrows to 0:55; 0:00
		/// minus clamps to 0:00 instead of going negative. Only one carry step runs per call, which
		/// is enough when the minutes start within 0 to 59.
		/// </summary>
		void EditTime(bool isAdd)
		{
			Item.PauseMinutes += isAdd ? 5 : -5;
			if (Item.PauseMinutes >= 60)
			{
				Item.PauseMinutes -= 60;
				Item.PauseHours++;
			}
			else if (Item.PauseMinutes < 0 && Item.PauseHours > 0)
			{
				Item.PauseMinutes += 60;
				Item.PauseHours--;
			}
			else if (Item.PauseMinutes < 0 && Item.PauseHours <= 0)
			{
				Item.PauseHours = 0;
				Item.PauseMinutes = 0;
			}
		}
		/// <summary>
		/// Sends the entry's Id so the parent can remove it; the returned task is not awaited.
		/// </summary>
		void OnCancel() => OnCancelPause.InvokeAsync(Item.Id);
		/// <summary>
		/// Committing only flips IsAdd, because the title and time are already stored in Item; the
		/// next render then shows the display layout.
		/// </summary>
		void OnAddPause() => Item.IsAdd = false;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-absence-entry");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "pdm-absence-entry-start");
			// Both branches use their own sequence numbers, so the renderer can tell the display
			// markup from the edit markup when IsAdd changes.
			if (!Item.IsAdd)
			{
				builder.AddMarkupContent(4, "<i class=\"ph-thin ph-coffee\"></i>");
				builder.OpenElement(5, "div");
				builder.AddAttribute(6, "class", "pdm-absence-info");
				builder.OpenElement(7, "div");
				builder.AddAttribute(8, "class", "pdm-absence-company-name");
				builder.AddContent(9, Item.Title);
				builder.CloseElement();
				builder.CloseElement();
			}
			else
			{
				builder.OpenComponent<DxComboBox<string, string>>(10);
				builder.AddComponentParameter(11, "AllowUserInput", true);
				builder.AddComponentParameter(12, "CssClass", "pdm-form-item");
				builder.AddComponentParameter(13, "Data", _types);
				builder.AddComponentParameter(14, "NullText", (string)Localizer["PleaseSelect"]);
				builder.AddComponentParameter(15, "SearchMode", ListSearchMode.AutoSearch);
				builder.AddComponentParameter(16, "Value", Item.Title);
				// Writes the chosen or typed value straight into Item.Title; together with
				// ValueExpression this binds the combo box to the model in both directions.
				builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Item.Title = value));
				builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => Item.Title));
				builder.AddAttribute(19, "EditBoxDisplayTemplate", (RenderFragment<ComboBoxEditBoxDisplayTemplateContext<string, string>>)(context => template =>
				{
					template.OpenElement(20, "div");
					template.AddAttribute(21, "class", "pdm-combo-box-edit-item-display");
					template.AddMarkupContent(22, "<i class=\"ph-thin ph-coffee\"></i>\r\n\r\n\t\t\t\t\t\t");
					// Shows the localized placeholder until a break type is chosen.
					template.AddContent(23, string.IsNullOrEmpty(context.DataItem) ? (string)Localizer["SelectBreakType"] : context.DataItem);
					template.CloseElement();
				}));
				builder.CloseComponent();
			}
			builder.CloseElement();
			builder.AddMarkupContent(24, "\r\n\r\n\t");

			builder.OpenElement(25, "div");
			builder.AddAttribute(26, "class", "pdm-absence-entry-center");
			builder.OpenElement(27, "div");
			builder.AddAttribute(28, "class", "pdm-absence-time-btn");
			builder.OpenElement(29, "i");
			builder.AddAttribute(30, "class", "ph-thin ph-minus");
			builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditTime(false)));
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(32, "\r\n\r\n\t\t");
			builder.OpenElement(33, "div");
			// Adds the modifier class only while editing; in display mode the class string keeps a
			// trailing space.
			builder.AddAttribute(34, "class", "pdm-absence-entry-center-text " + (Item.IsAdd ? "pdm-absence-entry-center-text-add" : ""));
			// D2 pads each part to two digits, so 1 hour 5 minutes shows as "01 : 05".
			builder.AddContent(35, Item.PauseHours.ToString("D2"));
			builder.AddContent(36, " : ");
			builder.AddContent(37, Item.PauseMinutes.ToString("D2"));
			builder.CloseElement();
			builder.AddMarkupContent(38, "\r\n\r\n\t\t");
			builder.OpenElement(39, "div");
			builder.AddAttribute(40, "class", "pdm-absence-time-btn");
			builder.OpenElement(41, "i");
			builder.AddAttribute(42, "class", "ph-thin ph-plus");
			builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditTime(true)));
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(44, "\r\n\r\n\t");

			builder.OpenElement(45, "div");
			builder.AddAttribute(46, "class", "pdm-absence-entry-end");
			if (!Item.IsAdd)
			{
				builder.OpenElement(47, "div");
				builder.AddAttribute(48, "class", "pdm-absence-actions");
				builder.OpenComponent<MenuToggler>(49);
				builder.AddComponentParameter(50, "MenuItems", MenuItems);
				builder.CloseComponent();
				builder.CloseElement();
			}
			else
			{
				builder.OpenComponent<DxButton>(51);
				// Discard hands the decision to the parent through OnCancel and leaves Item
				// unchanged.
				builder.AddComponentParameter(52, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
				builder.AddComponentParameter(53, "RenderStyle", ButtonRenderStyle.Secondary);
				builder.AddComponentParameter(54, "Text", "Verwerfen");
				builder.CloseComponent();
				builder.OpenComponent<DxButton>(55);
				builder.AddComponentParameter(56, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddPause));
				// Commit is enabled only with a title and a duration above zero; for example, a
				// titled entry at 00 : 00 stays disabled.
				builder.AddComponentParameter(57, "Enabled", !string.IsNullOrEmpty(Item.Title) && (Item.PauseHours > 0 || Item.PauseMinutes > 0));
				builder.AddComponentParameter(58, "RenderStyle", ButtonRenderStyle.Primary);
				builder.AddComponentParameter(59, "Text", "Übernehmen");
				builder.CloseComponent();
			}
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}

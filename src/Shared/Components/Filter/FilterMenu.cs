/*
 * Renders one checkbox per available filter and reports the checked subset whenever one of them is
 * toggled. OnFilterChanged looks up the filter by Id, flips its IsChecked flag in place, then
 * sends every still-checked filter, in list order, through OnFiltersChanged.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DevExpress.Blazor;
using DorlaBex.Shared.Models;
using System.Linq;

namespace DorlaBex.Shared.Components.Filter;
public class FilterMenu<TItem> : ComponentBase
{
	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = null!;

	[Parameter]
	public required bool IsVisible { get; set; } = false;
	[Parameter]
	public required List<DorlaBex.Shared.Models.Filter<TItem>> AvailableFilters {
		get; set;
	}
	[Parameter]
	public required List<TItem> Items {
		get; set;
	}
	[Parameter]
	public EventCallback<List<DorlaBex.Shared.Models.Filter<TItem>>> OnFiltersChanged { get; set; }

	public void OnFilterChanged(Guid id)
	{
		// FindIndex returns -1 when no filter carries this Id, so an unknown Id changes nothing
		// and raises no callback.
		var index = AvailableFilters.FindIndex(filter => filter.Id == id);
		if(index <= -1) return;
		
		// The flag is flipped rather than set from the checkbox value, which the callback below
		// discards; e.g. with A checked, B unchecked and C checked, toggling B reports [A, B, C],
		// then toggling A reports [B, C].
		AvailableFilters[index].IsChecked = !AvailableFilters[index].IsChecked;

		var activeFilters = AvailableFilters.Where(filter => filter.IsChecked)
			.ToList();
		OnFiltersChanged.InvokeAsync(activeFilters);
		
		StateHasChanged();
	}

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");

		__builder.AddAttribute(1, "class", "pdm-filter-menu");
		// Visibility is expressed through this attribute only; the rows below are rendered even
		// when IsVisible is false.
		__builder.AddAttribute(2, "data-visible", IsVisible.ConvertToCssString());

		foreach (var filter in AvailableFilters)
		{

			__builder.OpenElement(3, "div");
			__builder.AddAttribute(4, "class", "pdm-filter-item");

			__builder.OpenComponent<DevExpress.Blazor.DxCheckBox<bool>>(5);

			__builder.AddComponentParameter(6, "Checked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(filter.IsChecked));
			__builder.AddComponentParameter(7, "CssClass", (object)"pdm-filter-item-checkbox");
			// Each loop pass has its own filter variable, so every checkbox closure calls back
			// with its own filter's Id.
			__builder.AddComponentParameter(8, "CheckedChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, new System.Action(() => OnFilterChanged(filter.Id)))));
			__builder.AddAttribute(9, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(__builder2 =>
			{
				__builder2.AddContent(10, filter.Label);
			}));
			__builder.CloseComponent();
			__builder.CloseElement();
		}
		__builder.CloseElement();
	}
}

/*
 * Renders a funnel button next to a FilterMenu and relays the menu's filter selections to the
 * parent. A click on the button flips the private visibility flag, which reaches the menu as
 * IsVisible on the next render. When the menu reports a new list of checked filters,
 * FiltersChanged passes that same list on through this component's OnFiltersChanged callback.
 * AvailableFilters is forwarded to the menu as the same list object, so the menu and the parent
 * work on one list.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components.Filter;
public class FilterButton<TItem> : ComponentBase 
{
	/// <summary>
	/// Open state of the menu; it starts closed and only ToggleFilterMenu changes it.
	/// </summary>
	private bool _isVisible = false;
	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = null!;

	[Parameter]
	public required List<DorlaBex.Shared.Models.Filter<TItem>> AvailableFilters {
		get; set;
	}
   
	[Parameter]
	public required EventCallback<List<DorlaBex.Shared.Models.Filter<TItem>>> OnFiltersChanged {
		get; set;
	}
	public void ToggleFilterMenu()
	{
		// Flips the flag and asks for a re-render so the menu receives the new IsVisible value.
		_isVisible = !_isVisible;
		StateHasChanged();
	}

	public void FiltersChanged(List<DorlaBex.Shared.Models.Filter<TItem>> activeFilters) {
		// The task from InvokeAsync is not awaited, so this method returns before an asynchronous
		// parent handler completes.
		OnFiltersChanged.InvokeAsync(activeFilters);
	}
   
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "pdm-filter-wrapper");
		__builder.OpenComponent<DevExpress.Blazor.DxButton>(2);
		// The click callback is bound with this component as receiver, so the renderer re-renders
		// it after ToggleFilterMenu runs.
		__builder.AddComponentParameter(3, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Action(ToggleFilterMenu))));
		__builder.AddComponentParameter(4, "CssClass", (object)"pdm-filter-btn");
		__builder.AddComponentParameter(5, "IconCssClass", (object)"ph-thin ph-funnel");
		__builder.AddComponentParameter(6, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Info));
		__builder.CloseComponent();
		__builder.AddMarkupContent(7, "\r\n\r\n\t");
		__builder.OpenComponent<DorlaBex.Shared.Components.Filter.FilterMenu<TItem>>(8);
		__builder.AddComponentParameter(9, "AvailableFilters", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<DorlaBex.Shared.Models.Filter<TItem>>>(AvailableFilters));
		// The menu stays in the tree at all times; only this flag changes between open and closed.
		__builder.AddComponentParameter(10, "IsVisible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_isVisible));
		__builder.AddComponentParameter(11, "OnFiltersChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<DorlaBex.Shared.Models.Filter<TItem>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<DorlaBex.Shared.Models.Filter<TItem>>>((object)this, new System.Action<System.Collections.Generic.List<DorlaBex.Shared.Models.Filter<TItem>>>(FiltersChanged))));
		__builder.CloseComponent();
		__builder.CloseElement();
	}
}

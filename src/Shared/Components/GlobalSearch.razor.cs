/*
 * Shows a modal search panel whose whole state (visibility, text, mode and results) lives in one
 * Services.GlobalSearch object that travels through GlobalSearchService.GlobalSearchSubject.
 * Handlers do not render directly: they change that object, or build a new one, and pass it to
 * Next. The component receives published values in OnNext, stores them and re-renders. Script
 * opens the panel by calling OnShowGlobalSearch, after the shortcut is registered on the first
 * render. The backdrop or a result link closes it, and BuildRenderTree draws a text box, a mode
 * combo box, a search button and the results grouped by category.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components;

// Local Class: This represents a GlobalSearch component used to render a global search input field.
public class GlobalSearch : ComponentBase, IDisposable
{
	/// <summary>
	/// Its GlobalSearchSubject carries the search state that this component both publishes and
	/// listens to.
	/// </summary>
	[Inject]
	public GlobalSearchService GlobalSearchService { get; set; } = null!;

	[Inject]
	public IJSRuntime JsRuntime { get; set; } = null!;

	// Var: IStringLocalizer instance used for localizing strings.
	[Inject]
	IStringLocalizer<Resource> Localizer { get; set; } = null!;

	// Var: Represents a subscription to the global search service.
	private Subscription<Services.GlobalSearch> _subscription = null!;

	// Var: Represents an instance of the GlobalSearch class used for performing search operations on the user interface.
	private Services.GlobalSearch _globalSearch = null!;

	// Var: Represents an array of search modes used for searching globally.
	private EGlobalSearchMode[] _modes = (EGlobalSearchMode[])Enum.GetValuesAsUnderlyingType(typeof(EGlobalSearchMode));

	// Var: List of search results from a global search.
	private List<Services.GlobalSearch.GlobalSearchGroup> _results = new();

	protected override async Task OnInitializedAsync()
	{
		// Subscribing during initialization lets a state published before the first render reach
		// OnNext. Only the onNext callback is given, and the subscription is kept so that Dispose
		// can end it.
		_subscription = GlobalSearchService.GlobalSearchSubject.Subscribe(new Observer<Services.GlobalSearch>(OnNext, null, null));
		await base.OnInitializedAsync();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			// This runs only on the first render, so the shortcut is registered once. The
			// reference lets script call back into OnShowGlobalSearch.
			var dotNetReference = DotNetObjectReference.Create(this);

			await JsRuntime.InvokeVoidAsync("addGlobalSearchShortcut", dotNetReference);
		}

		await base.OnAfterRenderAsync(firstRender);
	}

	public void Dispose()
	{
		// Stops the subject from calling OnNext, and through it StateHasChanged, on a component
		// that has been removed.
		_subscription.Unsubscribe();
	}

	/// <summary>
	/// Hides the panel by publishing the same object with IsVisible false, which makes
	/// BuildRenderTree return early and render nothing. Both the backdrop and every result link use
	/// this.
	/// </summary>
	private void OnCloseGlobalSearch()
	{
		_globalSearch.IsVisible = false;
		GlobalSearchService.GlobalSearchSubject.Next(_globalSearch);
	}

	/// <summary>
	/// Reuses the last state when there is one, so the text, mode and results survive closing and
	/// reopening. Before any state exists, it publishes a fresh one in All mode with empty text and
	/// no results.
	/// </summary>
	[JSInvokable("OnShowGlobalSearch")]
	public void OnShowGlobalSearch()
	{
		if (_globalSearch != null)
		{
			_globalSearch.IsVisible = true;
			GlobalSearchService.GlobalSearchSubject.Next(_globalSearch);
		}
		else
		{
			GlobalSearchService.GlobalSearchSubject.Next(new Services.GlobalSearch
			{
				Mode = EGlobalSearchMode.All,
				IsVisible = true,
				Results = [],
				SearchText = string.Empty
			});
		}
	}

	/// <summary>
	/// Because the text box binds OnInput, this runs on every keystroke. Clearing Results makes the
	/// body show the no-results message until the button is pressed again, so stale results never
	/// sit under new text.
	/// </summary>
	private void OnTextChanged(string value)
	{
		_globalSearch.SearchText = value;
		_globalSearch.Results = [];
		GlobalSearchService.GlobalSearchSubject.Next(_globalSearch);
	}

	/// <summary>
	/// A mode change clears results for the same reason as a text change.
	/// </summary>
	private void OnValueChanged(EGlobalSearchMode value)
	{
		_globalSearch.Mode = value;
		_globalSearch.Results = [];
		GlobalSearchService.GlobalSearchSubject.Next(_globalSearch);
	}

	/// <summary>
	/// Publishes a new state object rather than changing the current one. It carries the current
	/// mode (All if no state exists) and text, and its results come from the GenerateTestData
	/// extension with an argument of 20.
	/// </summary>
	private void OnGlobalSearch()
	{
		GlobalSearchService.GlobalSearchSubject.Next(new Services.GlobalSearch
		{
			Mode = _globalSearch?.Mode ?? EGlobalSearchMode.All,
			IsVisible = true,
			SearchText = _globalSearch.SearchText,
			Results = new List<Services.GlobalSearch.GlobalSearchGroup>().GenerateTestData(20)
		});
	}

	/// <summary>
	/// Changes the group object in place and re-renders without publishing. The group is shared
	/// with _results, so the next render sees the flag.
	/// </summary>
	private void OnGroupCollapse(Services.GlobalSearch.GlobalSearchGroup group)
	{
		group.IsExpanded = false;
		StateHasChanged();
	}

	private void OnGroupExpand(Services.GlobalSearch.GlobalSearchGroup group)
	{
		group.IsExpanded = true;
		StateHasChanged();
	}

	/// <summary>
	/// Keeps both the state and its Results list, and the body iterates over _results.
	/// </summary>
	private void OnNext(Services.GlobalSearch globalSearch)
	{
		_globalSearch = globalSearch;
		_results = globalSearch.Results;

		StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Nothing is drawn before the first state arrives or while the panel is hidden.
		if (_globalSearch == null || !_globalSearch.IsVisible)
		{
			return;
		}

		// The backdrop is a sibling of the panel, not its parent, so clicks inside the panel do
		// not reach the backdrop's close handler.
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-global-search-backdrop");
		builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCloseGlobalSearch));
		builder.CloseElement();

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "pdm-global-search");

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "pdm-global-search-header");

		builder.OpenComponent<DxTextBox>(7);
		builder.AddComponentParameter(8, "Text", _globalSearch.SearchText);
		builder.AddComponentParameter(9, "TextChanged", EventCallback.Factory.Create<string>(this, OnTextChanged));
		// OnInput sends each keystroke to OnTextChanged instead of waiting for focus to leave.
		builder.AddComponentParameter(10, "BindValueMode", BindValueMode.OnInput);
		builder.AddComponentParameter(11, "CssClass", "pdm-global-search-field");
		builder.AddComponentParameter(12, "NullText", Localizer["Search"].Value);
		builder.CloseComponent();

		builder.AddMarkupContent(13, "\r\n\r\n\t\t\t");

		builder.OpenComponent<DxComboBox<EGlobalSearchMode, EGlobalSearchMode>>(14);
		builder.AddComponentParameter(15, "CssClass", "pdm-global-search-mode");
		builder.AddComponentParameter(16, "Data", _modes);
		builder.AddComponentParameter(17, "Value", _globalSearch.Mode);
		builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<EGlobalSearchMode>(this, OnValueChanged));
		// The edit box shows the localized "SearchIn" label followed by the localized mode name in
		// bold. Mode names are looked up by their enum name as resource keys.
		builder.AddAttribute(19, "EditBoxTemplate", (RenderFragment<EGlobalSearchMode>)(item => templateBuilder =>
		{
			templateBuilder.AddContent(20, Localizer["SearchIn"].Value);
			templateBuilder.AddMarkupContent(21, " &nbsp;\r\n\t\t\t\t\t");
			templateBuilder.OpenElement(22, "b");
			templateBuilder.AddContent(23, Localizer[item.ToString()].Value);
			templateBuilder.CloseElement();
		}));
		builder.AddAttribute(24, "ItemTemplate", (RenderFragment<EGlobalSearchMode>)(item => templateBuilder =>
		{
			templateBuilder.AddContent(25, Localizer[item.ToString()].Value);
		}));
		builder.CloseComponent();

		builder.AddMarkupContent(26, "\r\n\r\n\t\t\t");

		builder.OpenComponent<DxButton>(27);
		builder.AddComponentParameter(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnGlobalSearch));
		builder.AddComponentParameter(29, "CssClass", "pdm-search-btn");
		// The button is enabled only when there is text. For example, the fresh state from
		// OnShowGlobalSearch has "" and leaves the button disabled.
		builder.AddComponentParameter(30, "Enabled", _globalSearch.SearchText.Length > 0);
		builder.AddComponentParameter(31, "IconCssClass", "ph-thin ph-magnifying-glass");
		builder.AddComponentParameter(32, "RenderStyle", ButtonRenderStyle.Primary);
		builder.AddComponentParameter(33, "RenderStyleMode", ButtonRenderStyleMode.Contained);
		builder.CloseComponent();

		builder.CloseElement();

		builder.AddMarkupContent(34, "\r\n\r\n\t\t");

		builder.OpenElement(35, "div");
		builder.AddAttribute(36, "class", "pdm-global-search-body");

		// An empty list shows the NoResults message, which is the state right after any text or
		// mode change.
		if (_results.Count > 0)
		{
			builder.OpenElement(37, "div");
			builder.AddAttribute(38, "class", "pdm-global-search-results");

			foreach (var group in _results)
			{
				builder.OpenElement(39, "div");
				builder.AddAttribute(40, "class", "pdm-global-search-result-group");

				// Category headers appear only in All mode. A category not covered by the switch
				// gets the two lines but no label.
				if (_globalSearch.Mode == EGlobalSearchMode.All)
				{
					builder.OpenElement(41, "div");
					builder.AddAttribute(42, "class", "pdm-global-search-result-group-header");
					builder.AddMarkupContent(43, "<hr class=\"pdm-global-search-result-group-header-pre-line\">");

					switch (group.Category)
					{
						case EGlobalSearchCategory.Projects:
							builder.AddContent(44, Localizer["Projects"].Value);
							break;
						case EGlobalSearchCategory.HR:
							builder.AddContent(45, Localizer["HR"].Value);
							break;
						case EGlobalSearchCategory.Tasks:
							builder.AddContent(46, Localizer["Tasks"].Value);
							break;
						case EGlobalSearchCategory.Absence:
							builder.AddContent(47, Localizer["Absence"].Value);
							break;
						case EGlobalSearchCategory.Calendar:
							builder.AddContent(48, Localizer["Calendar"].Value);
							break;
						case EGlobalSearchCategory.EMail:
							builder.AddContent(49, Localizer["EMail"].Value);
							break;
						case EGlobalSearchCategory.Addresses:
							builder.AddContent(50, Localizer["Addresses"].Value);
							break;
						case EGlobalSearchCategory.Finance:
							builder.AddContent(51, Localizer["Finance"].Value);
							break;
					}

					builder.AddMarkupContent(52, "<hr class=\"pdm-global-search-result-group-header-line\">");
					builder.CloseElement();
				}

				var index = 0;
				// In All mode, a collapsed group shows the entries at index 0 to 2, and at index 3
				// it adds "ShowMore" and stops. For example, a group of 5 shows 3 links and the
				// button, while a group of 3 shows all three links and no button. Other modes show
				// every entry.
				var collapsedLimit = 2;

				foreach (var entry in group.Results)
				{
					if (index > collapsedLimit && !group.IsExpanded && _globalSearch.Mode == EGlobalSearchMode.All)
					{
						builder.OpenElement(53, "div");
						builder.AddAttribute(54, "class", "pdm-global-search-result-load-more");
						// The re-render comes from StateHasChanged in OnGroupExpand.
						builder.AddAttribute(55, "onclick", new Action(() => OnGroupExpand(group)));
						builder.AddContent(56, Localizer["ShowMore"].Value);
						builder.CloseElement();
						break;
					}

					builder.OpenComponent<NavLink>(57);
					builder.AddComponentParameter(58, "class", "pdm-global-search-result");
					builder.AddComponentParameter(59, "href", entry.Url);
					// Following a link also closes the panel, so navigation and hiding happen
					// together.
					builder.AddComponentParameter(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCloseGlobalSearch));
					builder.AddAttribute(61, "ChildContent", (RenderFragment)(linkBuilder =>
					{
						// Each category has its own icon, and any other value gets no icon, only
						// the title.
						switch (group.Category)
						{
							case EGlobalSearchCategory.Projects:
								linkBuilder.AddMarkupContent(62, "<i class=\"ph-thin ph-folders\"></i>");
								break;
							case EGlobalSearchCategory.HR:
								linkBuilder.AddMarkupContent(63, "<i class=\"ph-thin ph-user\"></i>");
								break;
							case EGlobalSearchCategory.Tasks:
								linkBuilder.AddMarkupContent(64, "<i class=\"ph-thin ph-briefcase\"></i>");
								break;
							case EGlobalSearchCategory.Absence:
								linkBuilder.AddMarkupContent(65, "<i class=\"ph-thin ph-clock-countdown\"></i>");
								break;
							case EGlobalSearchCategory.Calendar:
								linkBuilder.AddMarkupContent(66, "<i class=\"ph-thin ph-calendar-dots\"></i>");
								break;
							case EGlobalSearchCategory.EMail:
								linkBuilder.AddMarkupContent(67, "<i class=\"ph-thin ph-envelope\"></i>");
								break;
							case EGlobalSearchCategory.Addresses:
								linkBuilder.AddMarkupContent(68, "<i class=\"ph-thin ph-address-book\"></i>");
								break;
							case EGlobalSearchCategory.Finance:
								linkBuilder.AddMarkupContent(69, "<i class=\"ph-thin ph-currency-eur\"></i>");
								break;
						}

						linkBuilder.AddContent(70, entry.Title);
					}));
					builder.CloseComponent();

					// An expanded group in All mode gets "ShowLess" after its last entry. For
					// example, 5 expanded entries give 5 links and then the button.
					if (group.IsExpanded && index == group.Results.Count - 1 && _globalSearch.Mode == EGlobalSearchMode.All)
					{
						builder.OpenElement(71, "div");
						builder.AddAttribute(72, "class", "pdm-global-search-result-load-more");
						builder.AddAttribute(73, "onclick", new Action(() => OnGroupCollapse(group)));
						builder.AddContent(74, Localizer["ShowLess"].Value);
						builder.CloseElement();
					}

					index++;
				}

				builder.CloseElement();
			}

			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(75, "div");
			builder.AddAttribute(76, "class", "pdm-global-search-no-results");
			builder.AddContent(77, Localizer["NoResults"].Value);
			builder.CloseElement();
		}

		// These close the body and then the outer panel opened at sequence 3.
		builder.CloseElement();
		builder.CloseElement();
	}
}

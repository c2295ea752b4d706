// Stand-in for the DevExpress DxAccordion component, written from the app's callers.
// Either shows its DxAccordionItem children (Items) or, data-bound, a tree built from Data through the
// DxAccordionDataMapping children (DataMappings): items with children expand and collapse on click
// (button before the text for root items when RootItemExpandButtonDisplayMode is Start, after it
// otherwise; sub-item buttons use the Sub*ButtonIconCssClass icons). ShowFilterPanel adds a search box
// that keeps matching items and their parents, expanded. SelectionMode Single marks the clicked item;
// Enabled false makes the accordion inert.
using System.Collections;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxAccordion : ComponentBase
{
    private readonly List<DxAccordionDataMapping> _mappings = new();
    private readonly HashSet<object> _expanded = new();
    private object _selectedData;
    private string _filter;

    [Parameter] public IEnumerable Data { get; set; }
    [Parameter] public RenderFragment DataMappings { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public AccordionExpandButtonDisplayMode RootItemExpandButtonDisplayMode { get; set; }
    [Parameter] public NavigationSelectionMode SelectionMode { get; set; }
    [Parameter] public bool ShowFilterPanel { get; set; }
    [Parameter] public string SubItemCollapseButtonIconCssClass { get; set; }
    [Parameter] public string SubItemExpandButtonIconCssClass { get; set; }
    [Parameter] public NavigationUrlMatchMode UrlMatchMode { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    internal DxAccordionItem SelectedItem { get; private set; }

    internal void Register(DxAccordionDataMapping mapping) { if (!_mappings.Contains(mapping)) _mappings.Add(mapping); StateHasChanged(); }
    internal void Unregister(DxAccordionDataMapping mapping) { if (_mappings.Remove(mapping)) StateHasChanged(); }
    internal void Changed() => StateHasChanged();

    internal void Select(DxAccordionItem item)
    {
        if (!Enabled || SelectionMode != NavigationSelectionMode.Single || SelectedItem == item) return;
        var previous = SelectedItem;
        SelectedItem = item;
        previous?.Refresh();
        item.Refresh();
    }

    internal void Forget(DxAccordionItem item)
    {
        if (SelectedItem == item) SelectedItem = null;
    }

    /// <summary>The mapping of a level: its own, else the nearest one for a shallower level, else the one without Level.</summary>
    private DxAccordionDataMapping MappingFor(int level) =>
        _mappings.Where(m => m.Level != null && m.Level <= level).OrderByDescending(m => m.Level).FirstOrDefault()
        ?? _mappings.FirstOrDefault(m => m.Level == null);

    private string TextOf(object item, int level)
    {
        var mapping = MappingFor(level);
        return mapping?.Text != null ? Convert.ToString(RenderHelpers.ReadMember(item, mapping.Text)) : item?.ToString();
    }

    private List<object> ChildrenOf(object item, int level)
    {
        var mapping = MappingFor(level);
        if (mapping?.Children == null) return new List<object>();
        return (RenderHelpers.ReadMember(item, mapping.Children) as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
    }

    private bool Filtering => ShowFilterPanel && !string.IsNullOrWhiteSpace(_filter);

    private bool MatchesFilter(object item, int level) =>
        (TextOf(item, level) ?? string.Empty).Contains(_filter.Trim(), StringComparison.CurrentCultureIgnoreCase)
        || ChildrenOf(item, level).Any(child => MatchesFilter(child, level + 1));

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-accordion", Enabled ? null : "dxbl-disabled"),
            Enabled ? null : "pointer-events:none;opacity:.65");

        if (ShowFilterPanel)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "dxbl-accordion-filter");
            builder.OpenElement(6, "input");
            builder.AddAttribute(7, "type", "search");
            builder.AddAttribute(8, "class", "dxbl-accordion-filter-input");
            builder.AddAttribute(9, "style", "width:100%");
            builder.AddAttribute(10, "value", _filter);
            builder.AddAttribute(11, "disabled", !Enabled);
            builder.AddAttribute(12, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => _filter = e.Value as string));
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenComponent<CascadingValue<DxAccordion>>(13);
        builder.AddComponentParameter(14, "Value", this);
        builder.AddComponentParameter(15, "IsFixed", true);
        builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(inner =>
        {
            inner.AddContent(0, DataMappings);
            inner.AddContent(1, Items);
        }));
        builder.CloseComponent();

        // Data items are built only from nested Children members and show only their Text. The
        // library's accordion mapping can also lay out flat data through Key and ParentKey and
        // give items a NavigateUrl or an icon; this stub reads none of these, so such a mapping
        // would not show its items here.
        if (Data != null)
        {
            foreach (var item in Data.Cast<object>())
                RenderDataItem(builder, item, 0);
        }
        builder.CloseElement();
    }

    private void RenderDataItem(RenderTreeBuilder builder, object item, int level)
    {
        if (Filtering && !MatchesFilter(item, level)) return;
        var mapping = MappingFor(level);
        var children = ChildrenOf(item, level);
        var hasChildren = children.Count > 0;
        var expanded = hasChildren && (_expanded.Contains(item) || Filtering);
        var selected = SelectionMode == NavigationSelectionMode.Single && Equals(_selectedData, item);
        var buttonAtStart = level > 0 || RootItemExpandButtonDisplayMode == AccordionExpandButtonDisplayMode.Start;

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", RenderHelpers.Classes("dxbl-accordion-item", level == 0 ? "dxbl-accordion-root-item" : "dxbl-accordion-sub-item",
            expanded ? "dxbl-expanded" : null, selected ? "dxbl-active active" : null, mapping?.CssClass));
        builder.AddAttribute(22, "aria-expanded", hasChildren ? (expanded ? "true" : "false") : null);

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "dxbl-accordion-item-content");
        builder.AddAttribute(25, "style", FormattableString.Invariant($"display:flex;align-items:center;gap:.375rem;cursor:pointer;padding:.375rem .75rem .375rem {0.75 + level}rem"));
        builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDataItemClick(item, hasChildren)));
        if (hasChildren && buttonAtStart) RenderExpandButton(builder, 27, expanded, level);
        builder.OpenElement(31, "span");
        builder.AddAttribute(32, "class", "dxbl-accordion-item-text");
        builder.AddAttribute(33, "style", "flex:1 1 auto");
        builder.AddContent(34, TextOf(item, level));
        builder.CloseElement();
        if (hasChildren && !buttonAtStart) RenderExpandButton(builder, 35, expanded, level);
        builder.CloseElement();

        if (expanded)
        {
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "dxbl-accordion-group");
            foreach (var child in children)
                RenderDataItem(builder, child, level + 1);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void RenderExpandButton(RenderTreeBuilder builder, int seq, bool expanded, int level)
    {
        var icon = level == 0 ? null : expanded ? SubItemCollapseButtonIconCssClass : SubItemExpandButtonIconCssClass;
        builder.OpenElement(seq, "span");
        builder.AddAttribute(seq + 1, "class", RenderHelpers.Classes("dxbl-accordion-expand-btn", icon));
        builder.AddAttribute(seq + 2, "aria-hidden", "true");
        if (icon == null) builder.AddContent(seq + 3, expanded ? "\u25BE" : "\u25B8");
        builder.CloseElement();
    }

    /// <summary>
    /// Clicking a data item, like Select for a template item, only changes local state and raises
    /// no event. The library's accordion has an ItemClick event taking AccordionItemClickEventArgs;
    /// this stub has no parameter for it.
    /// </summary>
    private void OnDataItemClick(object item, bool hasChildren)
    {
        if (!Enabled) return;
        if (hasChildren && !_expanded.Remove(item)) _expanded.Add(item);
        if (SelectionMode == NavigationSelectionMode.Single) _selectedData = item;
    }
}

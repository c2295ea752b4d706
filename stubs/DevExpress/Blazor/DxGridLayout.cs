// Stand-in for the DevExpress DxGridLayout component, written from the app's callers.
// A CSS grid: its DxGridLayoutRow children give the row heights and the named areas
// (grid-template-areas), its DxGridLayoutColumn children the column widths, and its DxGridLayoutItem
// children are placed by Area or by Row/Column/ColumnSpan.
using System.Text;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxGridLayout : ComponentBase
{
    private readonly OrderedChildren<DxGridLayoutRow> _rows = new();
    private readonly OrderedChildren<DxGridLayoutColumn> _columns = new();

    [Parameter] public RenderFragment Columns { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public RenderFragment Rows { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    internal void Register(DxGridLayoutRow row) { _rows.Register(row); StateHasChanged(); }
    internal void Unregister(DxGridLayoutRow row) { _rows.Unregister(row); StateHasChanged(); }
    internal void Register(DxGridLayoutColumn column) { _columns.Register(column); StateHasChanged(); }
    internal void Unregister(DxGridLayoutColumn column) { _columns.Unregister(column); StateHasChanged(); }
    internal void Report(DxGridLayoutRow row) => _rows.Report(row);
    internal void Report(DxGridLayoutColumn column) => _columns.Report(column);
    internal void Changed() => StateHasChanged();

    protected override void OnAfterRender(bool firstRender)
    {
        // A row or column moved within the markup: render again in the new order.
        var reordered = _rows.EndPass() | _columns.EndPass();
        if (reordered) StateHasChanged();
    }

    private static string Size(string size, string fallback)
    {
        if (string.IsNullOrWhiteSpace(size)) return fallback;
        return RenderHelpers.CssSize(size);
    }

    private string TemplateStyle()
    {
        var style = new StringBuilder("display:grid");
        if (_rows.Items.Count > 0)
        {
            style.Append(";grid-template-rows:").Append(string.Join(" ", _rows.Items.Select(r => Size(r.Height, "auto"))));
            if (_rows.Items.Any(r => !string.IsNullOrWhiteSpace(r.Areas)))
                style.Append(";grid-template-areas:").Append(string.Join(" ", _rows.Items.Select(r => "\"" + (r.Areas ?? string.Empty).Trim() + "\"")));
        }
        if (_columns.Items.Count > 0)
            style.Append(";grid-template-columns:").Append(string.Join(" ", _columns.Items.Select(c => Size(c.Width, "minmax(0,1fr)"))));
        return style.ToString();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        _rows.BeginPass();
        _columns.BeginPass();
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-grid-layout", CssClass), TemplateStyle());
        builder.OpenComponent<CascadingValue<DxGridLayout>>(4);
        builder.AddComponentParameter(5, "Value", this);
        builder.AddComponentParameter(6, "IsFixed", true);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(inner =>
        {
            inner.AddContent(0, Rows);
            inner.AddContent(1, Columns);
            inner.AddContent(2, Items);
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}

// Stand-in for the DevExpress DxCheckBox<T> component, written from the app's callers (T is bool there).
// A <label> with a checkbox and ChildContent as its caption; toggling raises CheckedChanged.
using System.Linq.Expressions;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxCheckBox<T> : EditorBase
{
    [Parameter] public T Checked { get; set; }
    [Parameter] public EventCallback<T> CheckedChanged { get; set; }
    [Parameter] public Expression<Func<T>> CheckedExpression { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void OnParametersSet() => UpdateField(CheckedExpression);

    /// <summary>
    /// A null Checked (T is bool?) shows as unchecked in this stub. DevExpress shows the
    /// indeterminate state for null.
    /// </summary>
    private bool IsChecked => Checked is bool value && value;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-checkbox", IsChecked ? "dxbl-checkbox-checked" : null, _field.CssClass, CssClass),
            "display:inline-flex;align-items:center;gap:.5rem;cursor:pointer");
        builder.OpenElement(4, "input");
        builder.AddAttribute(5, "type", "checkbox");
        builder.AddAttribute(6, "class", "dxbl-checkbox-input");
        builder.AddAttribute(7, "checked", IsChecked);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.CloseElement();
        if (ChildContent != null)
        {
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "dxbl-checkbox-label");
            builder.AddContent(11, ChildContent);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        var value = e.Value is bool b ? b : string.Equals(Convert.ToString(e.Value), "true", StringComparison.OrdinalIgnoreCase);
        // Only bool and bool? work here, because any other T makes this cast throw. DevExpress
        // maps other types through ValueChecked and ValueUnchecked.
        await CheckedChanged.InvokeAsync((T)(object)value);
        _field.NotifyChanged();
    }
}

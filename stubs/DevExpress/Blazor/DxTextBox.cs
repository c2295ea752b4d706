// Stand-in for the DevExpress DxTextBox component, written from the app's callers.
// A plain <input> inside a wrapper; Text/TextChanged two-way binding honouring BindValueMode,
// NullText as placeholder, Password, ReadOnly, editor buttons (Buttons) after the input.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxTextBox : TextEditorBase
{
    [Parameter] public BindValueMode BindValueMode { get; set; }
    [Parameter] public RenderFragment Buttons { get; set; }
    [Parameter] public string InputId { get; set; }
    [Parameter] public bool Password { get; set; }
    [Parameter] public bool ReadOnly { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-text-edit", ReadOnly ? "dxbl-readonly" : null, _field.CssClass, CssClass),
            "display:inline-flex;align-items:center");

        builder.OpenElement(4, "input");
        builder.AddAttribute(5, "id", InputId);
        builder.AddAttribute(6, "class", "dxbl-text-edit-input");
        builder.AddAttribute(7, "style", "flex:1 1 auto;min-width:0");
        builder.AddAttribute(8, "type", Password ? "password" : "text");
        builder.AddAttribute(9, "placeholder", NullText);
        builder.AddAttribute(10, "readonly", ReadOnly);
        builder.AddAttribute(11, "value", _text);
        builder.AddAttribute(12, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnEditAsync(e, BindValueMode.OnInput)));
        builder.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnEditAsync(e, BindValueMode.OnLostFocus)));
        builder.CloseElement();

        if (Buttons != null)
        {
            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "dxbl-editor-buttons");
            builder.AddAttribute(16, "style", "display:inline-flex;flex:0 0 auto");
            builder.AddContent(17, Buttons);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task OnEditAsync(ChangeEventArgs e, BindValueMode trigger)
    {
        _text = e.Value as string;
        if (ReadOnly || BindValueMode != trigger) return;
        await CommitTextAsync();
    }
}

// Stand-in for the DevExpress DxMemo component (a multi-line text editor), written from the app's callers.
// A <textarea> bound two-way through Text/TextChanged, committed when it loses focus; NullText is the
// placeholder; ResizeMode Vertical lets the user resize its height.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxMemo : TextEditorBase
{
    [Parameter] public MemoResizeMode ResizeMode { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-memo-edit", _field.CssClass, CssClass), "display:flex");
        builder.OpenElement(4, "textarea");
        builder.AddAttribute(5, "class", "dxbl-memo-edit-input");
        builder.AddAttribute(6, "style", RenderHelpers.Styles("flex:1 1 auto;min-width:0",
            ResizeMode == MemoResizeMode.Vertical ? "resize:vertical" : "resize:none"));
        builder.AddAttribute(7, "placeholder", NullText);
        builder.AddAttribute(8, "value", _text);
        builder.AddAttribute(9, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => _text = e.Value as string));
        builder.AddAttribute(10, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        _text = e.Value as string;
        await CommitTextAsync();
    }
}

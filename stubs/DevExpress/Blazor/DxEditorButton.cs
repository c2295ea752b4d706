// Stand-in for the DevExpress DxEditorButton component (a button inside an editor's Buttons),
// written from the app's callers.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxEditorButton : ComponentBase
{
    [Parameter] public EventCallback<MouseEventArgs> Click { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public string IconCssClass { get; set; }
    [Parameter] public string Tooltip { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-edit-btn", Enabled ? null : "dxbl-disabled", CssClass), null, "onclick");
        builder.AddAttribute(4, "type", "button");
        builder.AddAttribute(5, "title", Tooltip);
        builder.AddAttribute(6, "disabled", !Enabled);
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickAsync));
        if (!string.IsNullOrEmpty(IconCssClass))
        {
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", RenderHelpers.Classes("dxbl-image", IconCssClass));
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task OnClickAsync(MouseEventArgs args)
    {
        if (!Enabled) return;
        await Click.InvokeAsync(args);
        await RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "onclick"), args);
    }
}

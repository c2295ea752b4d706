// Stand-in for the DevExpress DxButton component, written from the app's callers.
// Renders a plain <button>; ChildContent receives the default content (icon + text) as its context.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxButton : ComponentBase
{
    [Parameter] public RenderFragment<RenderFragment> ChildContent { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> Click { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public string IconCssClass { get; set; }
    [Parameter] public ButtonIconPosition IconPosition { get; set; }
    [Parameter] public string Id { get; set; }
    [Parameter] public ButtonRenderStyle RenderStyle { get; set; }
    [Parameter] public ButtonRenderStyleMode RenderStyleMode { get; set; }
    [Parameter] public SizeMode SizeMode { get; set; } = SizeMode.Medium;
    [Parameter] public bool SubmitFormOnClick { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public string Width { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;

        var style = RenderStyle.ToString().ToLowerInvariant();
        var cssClass = RenderHelpers.Classes(
            "dxbl-btn",
            RenderStyleMode == ButtonRenderStyleMode.Text ? "dxbl-btn-text-" + style : "dxbl-btn-" + style,
            "dxbl-btn-" + SizeMode.ToString().ToLowerInvariant(),
            string.IsNullOrEmpty(Text) && ChildContent == null ? "dxbl-btn-icon-only" : null,
            Enabled ? null : "dxbl-disabled",
            CssClass);

        builder.OpenElement(0, "button");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, cssClass,
            Width == null ? null : "width:" + RenderHelpers.CssSize(Width), "onclick");
        builder.AddAttribute(4, "type", SubmitFormOnClick ? "submit" : "button");
        builder.AddAttribute(5, "id", Id);
        builder.AddAttribute(6, "disabled", !Enabled);
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickAsync));
        if (ChildContent != null)
            builder.AddContent(8, ChildContent(RenderDefaultContent));
        else
            builder.AddContent(9, RenderDefaultContent);
        builder.CloseElement();
    }

    private void RenderDefaultContent(RenderTreeBuilder builder)
    {
        // IconPosition is ignored here, and the icon always comes before the text. DevExpress
        // places it after the text when IconPosition is AfterText.
        if (!string.IsNullOrEmpty(IconCssClass))
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", RenderHelpers.Classes("dxbl-image", IconCssClass));
            builder.CloseElement();
        }
        if (!string.IsNullOrEmpty(Text))
        {
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "dxbl-btn-caption");
            builder.AddContent(4, Text);
            builder.CloseElement();
        }
    }

    private async Task OnClickAsync(MouseEventArgs args)
    {
        if (!Enabled) return;
        await Click.InvokeAsync(args);
        await RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "onclick"), args);
    }
}

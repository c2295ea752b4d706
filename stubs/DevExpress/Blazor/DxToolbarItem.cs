// Stand-in for the DevExpress DxToolbarItem component, written from the app's callers.
// A toolbar button showing IconCssClass and Text (or ChildContent instead), with Tooltip as its title;
// BeginGroup starts a new group (extra space before it). Clicking raises Click; an item with Items opens
// a drop-down list of those nested items, and clicking a nested item closes it. Items sharing a GroupName
// act like radio buttons (the clicked one is shown checked). Name is written to the element.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxToolbarItem : ComponentBase, IDisposable
{
    private bool _open;

    [CascadingParameter] private DxToolbar Toolbar { get; set; }
    [CascadingParameter] private DxToolbarItem ParentItem { get; set; }

    [Parameter] public bool BeginGroup { get; set; }
    [Parameter] public RenderFragment<IToolbarItemInfo> ChildContent { get; set; }
    [Parameter] public EventCallback<ToolbarItemClickEventArgs> Click { get; set; }
    [Parameter] public string CssClass { get; set; }
    /// <summary>
    /// The stub has no Checked parameter, so a grouped item can only become checked by being
    /// clicked, whereas DevExpress's DxToolbarItem also lets the checked state be set and bound
    /// from markup.
    /// </summary>
    [Parameter] public string GroupName { get; set; }
    [Parameter] public string IconCssClass { get; set; }
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public string Name { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public string Tooltip { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    internal void Refresh() => StateHasChanged();

    private void CloseDropDown()
    {
        _open = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var nested = ParentItem != null;
        var isChecked = Toolbar != null && Toolbar.IsChecked(this);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", RenderHelpers.Classes("dxbl-toolbar-item", nested ? "dxbl-toolbar-dropdown-item" : null,
            BeginGroup ? "dxbl-toolbar-item-begin-group" : null, isChecked ? "dxbl-checked" : null, CssClass));
        builder.AddAttribute(2, "style", RenderHelpers.Styles(nested ? "display:flex" : "position:relative;display:inline-flex",
            BeginGroup ? (nested ? "border-top:1px solid rgba(0,0,0,.15);margin-top:.25rem;padding-top:.25rem" : "margin-inline-start:.75rem") : null,
            _open ? "z-index:1001" : null));
        builder.AddAttribute(3, "data-name", Name);

        if (_open)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "dxbl-toolbar-backdrop");
            builder.AddAttribute(6, "style", "position:fixed;inset:0;z-index:0");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = false));
            builder.CloseElement();
        }

        builder.OpenElement(8, "button");
        RenderHelpers.Splat(builder, 9, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-btn dxbl-toolbar-btn", isChecked ? "active" : null),
            RenderHelpers.Styles("position:relative;z-index:1;display:inline-flex;align-items:center;gap:.375rem", nested ? "flex:1 1 auto;text-align:start" : null),
            "onclick");
        builder.AddAttribute(12, "type", "button");
        builder.AddAttribute(13, "title", Tooltip);
        if (!string.IsNullOrEmpty(GroupName)) builder.AddAttribute(14, "aria-pressed", isChecked ? "true" : "false");
        if (Items != null) builder.AddAttribute(15, "aria-expanded", _open ? "true" : "false");
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickAsync));
        if (ChildContent != null)
            builder.AddContent(17, ChildContent(ToolbarItemInfo.Instance));
        else
        {
            if (!string.IsNullOrEmpty(IconCssClass))
            {
                builder.OpenElement(18, "span");
                builder.AddAttribute(19, "class", RenderHelpers.Classes("dxbl-image", IconCssClass));
                builder.CloseElement();
            }
            if (!string.IsNullOrEmpty(Text))
            {
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "dxbl-btn-caption");
                builder.AddContent(22, Text);
                builder.CloseElement();
            }
        }
        if (Items != null)
        {
            builder.OpenElement(23, "span");
            builder.AddAttribute(24, "class", "dxbl-toolbar-dropdown-toggle");
            builder.AddContent(25, "\u25BE");
            builder.CloseElement();
        }
        builder.CloseElement();

        if (Items != null && _open)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "dxbl-toolbar-dropdown");
            builder.AddAttribute(28, "role", "menu");
            builder.AddAttribute(29, "style", nested
                ? "position:absolute;left:100%;top:0;z-index:2;display:flex;flex-direction:column;min-width:10rem;padding:.25rem;background:#fff;border:1px solid rgba(0,0,0,.2);border-radius:.25rem;box-shadow:0 .25rem .5rem rgba(0,0,0,.15)"
                : "position:absolute;left:0;top:100%;z-index:2;display:flex;flex-direction:column;min-width:10rem;padding:.25rem;background:#fff;border:1px solid rgba(0,0,0,.2);border-radius:.25rem;box-shadow:0 .25rem .5rem rgba(0,0,0,.15)");
            builder.OpenComponent<CascadingValue<DxToolbarItem>>(30);
            builder.AddComponentParameter(31, "Value", this);
            builder.AddComponentParameter(32, "IsFixed", true);
            builder.AddComponentParameter(33, "ChildContent", Items);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task OnClickAsync(MouseEventArgs args)
    {
        if (Items != null) _open = !_open;
        Toolbar?.Check(this);
        // Click gets an empty event args object in this stub, whereas DevExpress's
        // ToolbarItemClickEventArgs carries the clicked item's name and the mouse event.
        await Click.InvokeAsync(new ToolbarItemClickEventArgs());
        await RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "onclick"), args);
        if (Items == null) ParentItem?.CloseChain();
    }

    /// <summary>Closes this drop-down and the drop-downs it is nested in.</summary>
    private void CloseChain()
    {
        CloseDropDown();
        ParentItem?.CloseChain();
    }

    public void Dispose() => Toolbar?.Forget(this);

    private sealed class ToolbarItemInfo : IToolbarItemInfo
    {
        public static readonly ToolbarItemInfo Instance = new();
    }
}

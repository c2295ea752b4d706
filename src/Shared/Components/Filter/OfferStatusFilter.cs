using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Shared.Components.Filter;

/// <summary>
/// The status filter that the funnel button of the offer lists opens: one check box per offer
/// state, each bound to the list's own state property.
/// </summary>
public static class OfferStatusFilter
{
    public static void Render(RenderTreeBuilder builder, object receiver, IStringLocalizer localizer,
        params (string Title, bool? IsChecked, Action<bool?> SetChecked)[] states)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-status-filter");
        foreach (var state in states)
        {
            builder.OpenComponent<DxCheckBox<bool?>>(2);
            builder.SetKey(state.Title);
            builder.AddAttribute(3, "Checked", state.IsChecked);
            builder.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create(receiver, state.SetChecked));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(label => label.AddContent(6, localizer[state.Title])));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}

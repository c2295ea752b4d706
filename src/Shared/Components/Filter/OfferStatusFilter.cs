/*
 * Builds a column of DevExpress check boxes inside a caller's render tree. The first is a
 * three-state "All" box bound to the caller's select-all state. Each of the others is checked when
 * its flag is set in the options value. Every change goes back through the caller's delegates,
 * wrapped as event callbacks on the receiver component, so the receiver re-renders and passes the
 * new state in on the next call.
 */
using DevExpress.Blazor;
using DorlaBex.Shared.Enums;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Shared.Components.Filter;

/// <summary>
/// The status filter that the funnel button of the offer lists opens: a select-all check box and
/// one check box per offer state, each set through the list's own SelectAllState / SetOption.
/// </summary>
public static class OfferStatusFilter
{
    /// <summary>
    /// None and All get no box of their own, and the "All" box stands in for All.
    /// </summary>
    private static readonly EOfferStateOptions[] States = Enum.GetValues<EOfferStateOptions>()
        .Where(state => state is not (EOfferStateOptions.None or EOfferStateOptions.All)).ToArray();

    public static void Render(RenderTreeBuilder builder, object receiver, IStringLocalizer localizer,
        bool? selectAllState, Action<bool?> setSelectAllState, EOfferStateOptions options, Action<bool, EOfferStateOptions> setOption)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-status-filter");
        RenderCheckBox(builder, receiver, localizer, "All", selectAllState, setSelectAllState);
        foreach (var state in States)
            RenderCheckBox(builder, receiver, localizer, state.ToString(), options.HasFlag(state), value => setOption(value == true, state));
        builder.CloseElement();
    }

    private static void RenderCheckBox(RenderTreeBuilder builder, object receiver, IStringLocalizer localizer,
        string title, bool? isChecked, Action<bool?> setChecked)
    {
        builder.OpenComponent<DxCheckBox<bool?>>(0);
        // Each box is keyed by its title, so it keeps its component instance across renders. The
        // keys stay distinct because the enum names do and "All" is excluded from States.
        builder.SetKey(title);
        builder.AddAttribute(1, "Checked", isChecked);
        builder.AddAttribute(2, "CheckedChanged", EventCallback.Factory.Create(receiver, setChecked));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(label => label.AddContent(4, localizer[title])));
        builder.CloseComponent();
    }
}

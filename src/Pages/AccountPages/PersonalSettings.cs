/*
 * Renders the personal settings page: a localized page title, then a ViewLayout with a shadowed
 * inline header, localized Cancel and Save buttons, and an empty body. All text comes from the
 * injected localizer during each render, so the component keeps no state of its own.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Layouts;

namespace DorlaBex.Pages.AccountPages;

public class PersonalSettings : ComponentBase
{
    /// <summary>
    /// Filled in by Blazor injection before rendering; the keys PersonalSettings, Cancel and Save
    /// are all looked up through it.
    /// </summary>
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

    /// <summary>
    /// Each integer passed to the builder is a fixed sequence number Blazor uses to match output
    /// between renders, so each must stay unique and unchanged for its position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(2, (string)Localizer["PersonalSettings"]);
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenComponent<ViewLayout>(4);
        // OffsetY takes a nullable double, so the literal 5 is checked as double? before boxing.
        __builder.AddComponentParameter(5, "OffsetY", (object)RuntimeHelpers.TypeCheck<double?>(5));
        __builder.AddComponentParameter(6, "ViewHeaderBoxShadow", (object)RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(7, "ViewHeaderInline", (object)RuntimeHelpers.TypeCheck<bool>(true));
        // The headline is passed as the literal text PersonalSettings, while the title and button
        // labels go through Localizer.
        __builder.AddComponentParameter(8, "ViewHeadline", (object)"PersonalSettings");
        __builder.AddAttribute(9, "ViewActions", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(10, "div");
            __builder2.AddAttribute(11, "class", "pdm-view-actions");
            // Cancel is rendered first in Secondary style, then Save in Primary style, both inside
            // the same div.
            __builder2.OpenComponent<DxButton>(12);
            __builder2.AddComponentParameter(13, "RenderStyle", (object)RuntimeHelpers.TypeCheck<ButtonRenderStyle>(ButtonRenderStyle.Secondary));
            __builder2.AddComponentParameter(14, "Text", (object)RuntimeHelpers.TypeCheck<string>((string)Localizer["Cancel"]));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(15, "\r\n\r\n\t\t\t");
            __builder2.OpenComponent<DxButton>(16);
            __builder2.AddComponentParameter(17, "RenderStyle", (object)RuntimeHelpers.TypeCheck<ButtonRenderStyle>(ButtonRenderStyle.Primary));
            __builder2.AddComponentParameter(18, "Text", (object)RuntimeHelpers.TypeCheck<string>((string)Localizer["Save"]));
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }));
        // The body is given an empty fragment, so nothing is rendered there.
        __builder.AddAttribute(19, "ViewBody", (RenderFragment)(__builder2 =>
        {
        }));
        __builder.CloseComponent();
    }
}

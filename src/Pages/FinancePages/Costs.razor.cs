/*
 * Builds a finance page that renders only the shared ViewLayout, with a vertical offset of 5 and
 * empty actions and body fragments. The layout receives no headline, so nothing on the page comes
 * from the injected localizer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Layouts;

namespace DorlaBex.Pages.FinancePages;

public class Costs : ComponentBase
{
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ViewLayout>(0);
        builder.AddComponentParameter(1, "OffsetY", (double?)5);
        builder.AddAttribute(2, "ViewActions", (RenderFragment)(actionsBuilder =>
        {
        }));
        builder.AddAttribute(3, "ViewBody", (RenderFragment)(bodyBuilder =>
        {
        }));
        builder.CloseComponent();
    }
}

// Stand-in for DevExpressHelper.RichEditHelper (the maker's helper library): the one method the app calls.
using DevExpress.Blazor.Office;
using Microsoft.Extensions.Localization;

namespace DevExpressHelper;

public static class RichEditHelper
{
    /// <summary>
    /// Adapts a rich-text editor's toolbar to the app (texts from the localizer). The rich-text editor
    /// stand-in shows no toolbar, so there is nothing to change.
    /// </summary>
    public static void CustomizeToolbar(IToolbar model, IStringLocalizer localizer)
    {
    }
}

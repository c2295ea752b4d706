/*
 * Renders the account page for the user's projects: a localized browser title, then a view layout
 * whose header holds a search box and a filter button, with an empty body. The only state is
 * SearchStringText. The text box writes it on every keystroke, and each write re-renders this
 * component, so the magnifier button is enabled only while the box holds text. The filter button
 * is drawn without a click handler.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using pdmBusinessLogic.Views.Projects;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Services;

namespace DorlaBex.Pages.AccountPages
{
    public class MyProjects : ComponentBase
    {
        public string SearchStringText = "";

        [Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;

        /// <summary>
        /// Sequence numbers are fixed literals that rise through the method. Blazor's diffing
        /// matches frames by them between renders, so they must stay constant and must not be
        /// computed or reused.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(2, (string)Localizer["MyProjects"]);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n");
            builder.OpenComponent<ViewLayout>(4);
            builder.AddComponentParameter(5, "OffsetY", (double?)5);
            builder.AddComponentParameter(6, "ViewHeaderInline", true);
            builder.AddComponentParameter(7, "ViewHeadline", "MyProjects");
            builder.AddAttribute(8, "ViewActions", (RenderFragment)(actions =>
            {
                actions.OpenElement(9, "div");
                actions.AddAttribute(10, "class", "pdm-view-actions");
                actions.OpenComponent<DxTextBox>(11);
                // OnInput makes TextChanged fire on each keystroke, not only when the box loses
                // focus, so the button state follows the typing.
                actions.AddComponentParameter(12, "BindValueMode", BindValueMode.OnInput);
                actions.AddComponentParameter(13, "CssClass", "pdm-search-field-dark");
                actions.AddComponentParameter(14, "NullText", "Durchsuchen...");
                actions.AddComponentParameter(15, "Text", SearchStringText);
                // An EventCallback created with this as receiver re-renders this component after
                // the assignment, which is what re-evaluates the Enabled check below.
                actions.AddComponentParameter(16, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => SearchStringText = value));
                // TextExpression names the bound member, as Blazor input components expect, so the
                // editor can tie the value to a field identifier.
                actions.AddComponentParameter(17, "TextExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => SearchStringText));
                actions.AddAttribute(18, "Buttons", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DxEditorButton>(19);
                    buttons.AddComponentParameter(20, "CssClass", "pdm-search-btn");
                    // For example, "" disables the button and "a" enables it; whitespace such as "
                    // " counts as non-empty and also enables it.
                    buttons.AddComponentParameter(21, "Enabled", !string.IsNullOrEmpty(SearchStringText));
                    buttons.AddComponentParameter(22, "IconCssClass", "ph-thin ph-magnifying-glass");
                    buttons.AddComponentParameter(23, "Tooltip", "Search Projects");
                    buttons.CloseComponent();
                }));
                actions.CloseComponent();
                actions.AddMarkupContent(24, "\r\n\r\n\t\t\t");
                actions.OpenComponent<DxButton>(25);
                actions.AddComponentParameter(26, "CssClass", "pdm-filter-btn");
                actions.AddComponentParameter(27, "IconCssClass", "ph-thin ph-funnel pdm-filter-btn-icon");
                actions.AddComponentParameter(28, "RenderStyle", ButtonRenderStyle.Secondary);
                actions.CloseComponent();
                actions.CloseElement();
            }));
            // The body fragment writes nothing, so the layout shows only its header.
            builder.AddAttribute(29, "ViewBody", (RenderFragment)(body => { }));
            builder.CloseComponent();
        }
    }
}

/*
 * Renders one entry of a DevExpress tab strip in one of two forms. Normally it is a DxTabPage
 * whose header shows Name and, if IsClosable, a close button that reports this tab's Id through
 * OnRemoveTabPage, with ChildContent as the page body. With IsAddTab set it is instead a bare
 * DxTab with a plus icon whose click calls OnAddTab, and Name, Id and ChildContent are not
 * rendered at all.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Layouts
{
    public class TabPageLayout : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Parameter] public bool IsAddTab { get; set; } = false;
        [Parameter] public string? IconClass { get; set; }
        [Parameter] public bool IsClosable { get; set; }= false;
        [Parameter] public Action? OnAddTab { get; set; }
        [Parameter] public required string Name { get; set; }
        [Parameter] public required Guid Id { get; set; }
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public EventCallback<Guid> OnRemoveTabPage { get; set; }

        /// <summary>
        /// Only forwards Id; removing the tab and its content is left to the parent handling
        /// OnRemoveTabPage.
        /// </summary>
        private async Task OnCloseTab()
        {
            await OnRemoveTabPage.InvokeAsync(Id);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!IsAddTab)
            {
                builder.OpenComponent<DxTabPage>(0);
                builder.AddAttribute(1, "CssClass", "pdm-tabs-page");
                builder.AddAttribute(2, "TabIconCssClass", IconClass);
                builder.AddAttribute(3, "Visible", true);
                builder.AddAttribute(4, "TextTemplate", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(5, "div");
                    headerBuilder.AddAttribute(6, "class", "pdm-tabs-page-header");
                    headerBuilder.OpenElement(7, "div");
                    headerBuilder.AddAttribute(8, "class", "pdm-tabs-page-title");
                    // An empty Name still leaves the title div in place, just without text.
                    if (!string.IsNullOrEmpty(Name)) headerBuilder.AddContent(9, Name);
                    headerBuilder.CloseElement();
                    if (IsClosable)
                    {
                        headerBuilder.OpenComponent<DxButton>(10);
                        headerBuilder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnCloseTab));
                        headerBuilder.AddAttribute(12, "CssClass", "pdm-tabs-page-close");
                        headerBuilder.AddAttribute(13, "IconCssClass", "ph-thin ph-x");
                        headerBuilder.CloseComponent();
                    }
                    headerBuilder.CloseElement();
                }));
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(15, ChildContent);
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<DxTab>(16);
                // OnAddTab is an Action, so the TabClickEventArgs of the click are not passed on
                // to it.
                builder.AddAttribute(17, "Click", EventCallback.Factory.Create<TabClickEventArgs>(this, OnAddTab));
                builder.AddAttribute(18, "CssClass", "pdm-tabs-page pdm-tabs-add");
                builder.AddAttribute(19, "TabIconCssClass", "ph-thin ph-plus pdm-tabs-add-icon");
                builder.AddAttribute(20, "Visible", true);
                builder.CloseComponent();
            }
        }
    }
}

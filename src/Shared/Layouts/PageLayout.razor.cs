/*
 * Lays out a page as a horizontal DevExpress stack: an optional sub-navigation column beside the
 * view column. Column widths are computed once in OnInitializedAsync from the browser width
 * reported by BrowserService and are not recomputed later.
 */
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Layouts
{
    public class PageLayout : ComponentBase
    {
        [Inject] public BrowserService BrowserService { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        
        [Parameter] public RenderFragment? SubNavigation { get; set; }
        [Parameter] public RenderFragment? View { get; set; }


        /// <summary>
        /// Defaults in effect until the dimensions arrive; a render that happens before that await
        /// completes shows these values, including a view of "100%" next to a sub-navigation.
        /// </summary>
        private string _subNavigationLength = "21.625rem";
        private string _viewLength = "100%";

        protected override async Task OnInitializedAsync()
        {
            BrowserDimension browserDimension = await BrowserService.GetDimensions();
            
            // A width of 1200 or less gives the narrow column: 1200 gives "15rem" and a view of
            // "calc( 100% - 15rem )", while 1280 gives "21.625rem". Without a sub-navigation the
            // view takes "100%".
            _subNavigationLength = browserDimension.Width <= 1200 ? "15rem" : "21.625rem";
            _viewLength = SubNavigation != null ? $"calc( 100% - {_subNavigationLength} )" : "100%";
            
            await base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxStackLayout>(0);
            builder.AddAttribute(1, "Orientation", Orientation.Horizontal);
            builder.AddAttribute(2, "Items", (RenderFragment)(itemsBuilder =>
            {
                // With SubNavigation null no item is emitted here, and the single view item takes
                // _viewLength, which is "100%" in that case.
                if (SubNavigation != null)
                {
                    itemsBuilder.OpenComponent<DxStackLayoutItem>(3);
                    itemsBuilder.AddAttribute(4, "Length", _subNavigationLength);
                    itemsBuilder.AddAttribute(5, "Template", (RenderFragment)(templateBuilder =>
                    {
                        templateBuilder.AddContent(6, SubNavigation);
                    }));
                    itemsBuilder.CloseComponent();
                }

                itemsBuilder.OpenComponent<DxStackLayoutItem>(7);
                itemsBuilder.AddAttribute(8, "Length", _viewLength);
                itemsBuilder.AddAttribute(9, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.AddContent(10, View);
                }));
                itemsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}

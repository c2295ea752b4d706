/*
 * Renders a sub-navigation panel with an optional header, a body of items plus extra body content,
 * and an optional footer, separated by a rule when both footer and body exist. Items with a Route
 * become NavLinks whose highlighting follows the URL with an exact match; items without one become
 * clickable divs whose highlight comes from their IsActive flag. That flag is set here by clicking
 * an item or, on each navigation, by comparing every item's Id with the new base-relative path.
 * The LocationChanged handler is attached on init and removed in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Layouts
{
    public class SubNavigationLayout : ComponentBase, IDisposable
    {
        [Inject] public NavigationManager NavigationManager { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        [Parameter] public string CssClass { get; set; } = "";
        [Parameter] public string Style { get; set; } = "";
        [Parameter] public bool IsOverview { get; set; }= false;
        [Parameter] public IEnumerable<SubNavigationItem>? Items { get; set; }
        [Parameter] public RenderFragment? HeaderContent { get; set; }
        [Parameter] public RenderFragment? BodyContent { get; set; }
        [Parameter] public RenderFragment? FooterContent { get; set; }

        protected override void OnInitialized()
        {
            NavigationManager.LocationChanged += OnLocationChanged;
            base.OnInitialized();
        }

        public void Dispose()
        {
            NavigationManager.LocationChanged -= OnLocationChanged;
        }
 
        /// <summary>
        /// Matching is exact string equality between Id and the base-relative path, so an item with
        /// Id "projects/list" lights up at base + "projects/list" but not when a query string is
        /// appended. StateHasChanged then repaints the div items, whose classes are computed from
        /// IsActive.
        /// </summary>
        private void OnLocationChanged(object? sender, Microsoft.AspNetCore.Components.Routing.LocationChangedEventArgs e)
        {
            string currentRoute = NavigationManager.ToBaseRelativePath(NavigationManager.Uri);
            OnUpdateActiveItem(currentRoute);
            StateHasChanged();
        }
     
        /// <summary>
        /// The item is marked active before its own callback runs, so the callback sees the new
        /// selection; a null OnClick on the item is skipped.
        /// </summary>
        private void OnClick(SubNavigationItem item)
        {
            OnUpdateActiveItem(item.Id);
            item.OnClick?.Invoke();
        }

        /// <summary>
        /// Items whose Id equals id become active and all others are cleared, so duplicate Ids all
        /// light up and an unknown id clears every item. IsActive is set on the item objects the
        /// parent passed in.
        /// </summary>
        private void OnUpdateActiveItem(string id)
        {
            if (Items == null) return;
            foreach (SubNavigationItem item in Items)
            {
                item.IsActive = item.Id == id;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The default empty CssClass leaves a trailing space in the class attribute, which
            // browsers ignore.
            builder.AddAttribute(1, "class", "pdm-subnavigation " + CssClass);
            builder.AddAttribute(2, "style", Style);

            if (HeaderContent != null)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "pdm-subnavigation-header");
                builder.AddContent(5, HeaderContent);
                builder.CloseElement();
            }

            // The body div appears if either the item list or body content exists; BodyContent
            // renders after the list inside it.
            if (BodyContent != null || Items != null)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "pdm-subnavigation-body");
                if (Items != null)
                {
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "pdm-subnavigation-list");
                    builder.AddAttribute(10, "data-overview", BoolExtension.ConvertToCssString(IsOverview));
                    foreach (SubNavigationItem item in Items)
                    {
                        // A non-empty Route selects the NavLink form; null and "" both fall to the
                        // div form.
                        if (!string.IsNullOrEmpty(item.Route))
                        {
                            builder.OpenComponent<NavLink>(11);
                            builder.AddAttribute(12, "ActiveClass", "pdm-subnavigation-list-item-active");
                            builder.AddAttribute(13, "class", "pdm-subnavigation-list-item");
                            // NavLinkMatch.All applies the active class only when the whole URL
                            // matches the href, not on sub-paths.
                            builder.AddAttribute(14, "Match", NavLinkMatch.All);
                            builder.AddAttribute(15, "data-disabled", BoolExtension.ConvertToCssString(item.IsDisabled));
                            builder.AddAttribute(16, "href", item.Route);
                            builder.AddAttribute(17, "ChildContent", (RenderFragment)(linkBuilder =>
                            {
                                // Only exactly "" suppresses the icon; a null IconClass still
                                // emits an i element carrying just the icon class.
                                if (item.IconClass != "")
                                {
                                    linkBuilder.OpenElement(18, "i");
                                    linkBuilder.AddAttribute(19, "class", item.IconClass + " pdm-subnavigation-list-item-icon");
                                    linkBuilder.CloseElement();
                                }
                                // Title is used as the localizer key; a key without a resource
                                // shows the key text itself.
                                linkBuilder.AddContent(20, Localizer[item.Title].Value);
                            }));
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenElement(21, "div");
                            builder.AddAttribute(22, "class", "pdm-subnavigation-list-item " + (item.IsActive ? "pdm-subnavigation-list-item-active" : ""));
                            builder.AddAttribute(23, "data-disabled", BoolExtension.ConvertToCssString(item.IsDisabled));
                            // The lambda captures the loop's item, and foreach gives each
                            // iteration its own variable, so each div calls OnClick with its own
                            // item.
                            builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick(item)));
                            if (item.IconClass != "")
                            {
                                builder.OpenElement(25, "i");
                                builder.AddAttribute(26, "class", item.IconClass + " pdm-subnavigation-list-item-icon");
                                builder.CloseElement();
                            }
                            builder.AddContent(27, Localizer[item.Title].Value);
                            builder.CloseElement();
                        }
                    }
                    builder.CloseElement();
                }
                builder.AddContent(28, BodyContent);
                builder.CloseElement();
            }

            // The separator appears only when the footer follows a rendered body.
            if (FooterContent != null && (BodyContent != null || Items != null))
            {
                builder.AddMarkupContent(29, "<hr class=\"pdm-subnavigation-separator\">");
            }

            if (FooterContent != null)
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "pdm-subnavigation-footer");
                builder.AddContent(32, FooterContent);
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}

/*
 * Renders a drawer's three regions as plain divs: a header holding the supplied header fragment
 * and, when IsClosable, a close icon; a body; and a footer only if one is given. Closing works by
 * pushing null into DrawerService.DrawerSubject, so whatever listens on that subject decides what
 * closing means.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Layouts
{
    public class DrawerLayout : ComponentBase
    {
        [Inject] public DrawerService DrawerService { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Parameter] public RenderFragment? DrawerHeader { get; set; }
        [Parameter] public RenderFragment? DrawerBody { get; set; }
        [Parameter] public RenderFragment? DrawerFooter { get; set; }
        [Parameter] public bool IsClosable { get; set; } = true;

        /// <summary>
        /// Emits null instead of changing local state, so the close request travels through the
        /// shared service's subject.
        /// </summary>
        private void OnClose()
        {
            DrawerService.DrawerSubject.Next(null);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pdm-drawer-header");
            builder.AddContent(2, DrawerHeader);
            // The close div sits inside the header div, so it is laid out with the header content;
            // with IsClosable false the header holds only DrawerHeader.
            if (IsClosable)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "pdm-drawer-close");
                builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClose));
                builder.AddMarkupContent(6, "<i class=\"ph-thin ph-x\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "pdm-drawer-body");
            builder.AddContent(10, DrawerBody);
            builder.CloseElement();

            // A null footer leaves no empty footer div behind, unlike the body div, which is
            // always emitted even when DrawerBody is null.
            if (DrawerFooter != null)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "pdm-drawer-footer");
                builder.AddContent(13, DrawerFooter);
                builder.CloseElement();
            }
        }
    }
}

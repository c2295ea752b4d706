/*
 * Renders the finance overview page by placing an under-construction placeholder inside the shared
 * view layout. The actions fragment is passed but empty, and the body fragment holds only the
 * placeholder.
 */
using Microsoft.AspNetCore.Components;

namespace DorlaBex.Pages.FinancePages
{
	public class Overview : ComponentBase
	{
		//#################################################### M O D E L S
		#region M O D E L S

		#region S T R I N G   L O C A L I Z E R

		[Inject]
		private Microsoft.Extensions.Localization.IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = default!;

		#endregion

		#endregion

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<DorlaBex.Shared.Layouts.ViewLayout>(0);
			// The numbers 0 to 3 fix each frame's position so the renderer can match frames
			// between renders, so they must stay constant and unique here.
			__builder.AddAttribute(1, "ViewActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			}
			));
			__builder.AddAttribute(2, "ViewBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				// Nested frames are written through the fragment's own builder, not the outer one.
				__builder2.OpenComponent<DorlaBex.Shared.Components.UnderConstruction>(3);
				__builder2.CloseComponent();
}
			));
			__builder.CloseComponent();
		}
	}
}

/*
 * Renders the finance sales page as the shared view layout with an OffsetY of 5 and empty actions
 * and body fragments.
 */
using Microsoft.AspNetCore.Components;


namespace DorlaBex.Pages.FinancePages
{
	public class Sales : ComponentBase
	{
		#region S T R I N G   L O C A L I Z E R

		[Inject]
		private Microsoft.Extensions.Localization.IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = default!;

		#endregion



		//#################################################### M E T H O D S

		#region M E T H O D S

		#region BUILD RENDER TREE

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<DorlaBex.Shared.Layouts.ViewLayout>(0);
			// The cast to double? before boxing makes the value match a nullable double parameter.
			__builder.AddComponentParameter(1, "OffsetY", (object?)(double?)5D);
			// An empty fragment still reaches the layout as a non-null delegate that adds no
			// frames.
			__builder.AddAttribute(2, "ViewActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			}
			));
			__builder.AddAttribute(3, "ViewBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			}
			));
			// Closes the layout opened above, and every parameter must be added before this call.
			__builder.CloseComponent();
		}

		#endregion

		#endregion
	}
}

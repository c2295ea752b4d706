/*
 * Wraps ChipBody in one container div whose data-color attribute carries the chosen color as a
 * lowercased enum name, with Primary as the default.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Components
{
	public class Chip : ComponentBase
	{
		[Inject]
		private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

		[Parameter]
		public EColor Color { get; set; } = EColor.Primary;
		[Parameter]
		public RenderFragment ChipBody { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-chip-container");
			// EColor.Primary becomes "primary".
			builder.AddAttribute(2, "data-color", Color.ToString().ToLower());
			builder.AddContent(3, ChipBody);
			builder.CloseElement();
		}
	}
}

/*
 * Builds a page frame: an optional header row with a localized headline and action content, then a
 * body that is either placed directly or wrapped in a Scrollable component. OffsetY decides which
 * body path is taken. When it is set, it and the six breakpoint offsets are forwarded to
 * Scrollable.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Microsoft.Extensions.Localization;

using DorlaBex.Shared.Components;

namespace DorlaBex.Shared.Layouts
{
	public class ViewLayout : ComponentBase
	{
		[Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

		[Parameter] public string ViewHeadline { get; set; } = "";
		[Parameter] public bool ViewHeaderInline { get; set; } = false;
		[Parameter] public bool ViewHeaderBoxShadow { get; set; } = false;
		[Parameter] public double? OffsetY
		{
			get { return _offsetY; }
			set { _offsetY = value; }
		}
		[Parameter] public double? OffsetYSM
		{
			get { return _offsetYSM; }
			set { _offsetYSM = value; }
		}
		[Parameter] public double? OffsetYLG
		{
			get { return _offsetYLG; }
			set { _offsetYLG = value; }
		}
		[Parameter] public double? OffsetYMD
		{
			get { return _offsetYMD; }
			set { _offsetYMD = value; }
		}
		[Parameter] public double? OffsetYXS
		{
			get { return _offsetYXS; }
			set { _offsetYXS = value; }
		}
		[Parameter] public double? OffsetYXL
		{
			get { return _offsetYXL; }
			set { _offsetYXL = value; }
		}
		[Parameter] public double? OffsetYXXL
		{
			get { return _offsetYXXL; }
			set { _offsetYXXL = value; }
		}

		[Parameter] public RenderFragment ViewBody { get; set; }
		[Parameter] public RenderFragment ViewActions { get; set; }

		private double? _offsetY = null;
		private double? _offsetYSM = null;
		private double? _offsetYLG = null;
		private double? _offsetYMD = null;
		private double? _offsetYXS = null;
		private double? _offsetYXL = null;
		private double? _offsetYXXL = null;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The header div is left out when the headline is null or empty and no ViewActions is
			// given.
			bool hasHeadline = !string.IsNullOrEmpty(ViewHeadline);
			bool hasActions = ViewActions != null;

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-view");

			if (hasHeadline || hasActions)
			{
				// Column layout applies only when there are both a headline and actions and
				// ViewHeaderInline is false. The shadow needs both parts plus ViewHeaderBoxShadow,
				// and an unused class leaves a blank gap in the class string.
				string columnClass = (hasHeadline && hasActions && !ViewHeaderInline) ? "pdm-view-header-column" : "";
				string shadowClass = (hasHeadline && hasActions && ViewHeaderBoxShadow) ? "pdm-view-header-box-shadow" : "";

				builder.OpenElement(2, "div");
				builder.AddAttribute(3, "class", $"pdm-view-header {columnClass} {shadowClass}");

				if (hasHeadline)
				{
					builder.OpenElement(4, "div");
					builder.AddAttribute(5, "class", "pdm-view-title");
					// ViewHeadline serves as a resource key; IStringLocalizer falls back to the
					// key itself when no entry exists.
					builder.AddContent(6, Localizer[ViewHeadline].Value);
					builder.CloseElement();
				}

				// Actions follow the title inside the same header div, and a null fragment adds
				// nothing.
				builder.AddContent(7, ViewActions);
				builder.CloseElement();
			}

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "pdm-view-body");

			if (OffsetY.HasValue)
			{
				builder.OpenComponent<Scrollable>(10);
				// OffsetY is unwrapped to a double, while the other offsets go through as double?
				// and may be null.
				builder.AddComponentParameter(11, "OffsetY", OffsetY.Value);
				builder.AddComponentParameter(12, "OffsetYLG", OffsetYLG);
				builder.AddComponentParameter(13, "OffsetYMD", OffsetYMD);
				builder.AddComponentParameter(14, "OffsetYSM", OffsetYSM);
				builder.AddComponentParameter(15, "OffsetYXL", OffsetYXL);
				builder.AddComponentParameter(16, "OffsetYXS", OffsetYXS);
				builder.AddComponentParameter(17, "OffsetYXXL", OffsetYXXL);
				// ViewBody is wrapped in a new fragment because it goes to Scrollable as Content;
				// sequence 19 belongs to that fragment's own builder.
				builder.AddComponentParameter(18, "Content", (RenderFragment)(contentBuilder => contentBuilder.AddContent(19, ViewBody)));
				builder.CloseComponent();
			}
			else
			{
				builder.AddContent(20, ViewBody);
			}

			builder.CloseElement();
			builder.CloseElement();
		}
	}
}

/*
 * Renders a person's assigned projects inside a ViewLayout whose headline joins the localized
 * AssignedProjects text with the tab's name. Two icon buttons in the actions area flip
 * IsDetailsViewProjectList. The body then re-renders as either a DevExpress grid or a row of Card
 * components. Both layouts read their entries through DynamicProjectList, which hands back the
 * _projectList field, so grid columns and card templates show the same data. The body sits in a
 * loading panel whose visibility lives in _bLoadingVisible and is kept in sync through the panel's
 * VisibleChanged callback.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Components;

namespace DorlaBex.Shared.Views.Contact.Person
{
	public class AssignedProjectView : ComponentBase
	{
		private string SearchStringText = "";
		/// <summary>
		/// Set by the component reference capture in BuildProjectList once the grid has rendered,
		/// so it stays null until the details view has been rendered at least once.
		/// </summary>
		private DxGrid _projectListReference;
		/// <summary>
		/// Backing store for both the grid and the card view; every render reads it through
		/// DynamicProjectList.
		/// </summary>
		private List<ProjectListEntry> _projectList = new List<ProjectListEntry>();

		/// <summary>
		/// Chooses the layout: true renders the DxGrid, false renders cards. It starts true, so the
		/// grid is shown first.
		/// </summary>
		private bool IsDetailsViewProjectList { get; set; } = true;
		/// <summary>
		/// Bound two-way to the loading panel's Visible parameter; while true, the panel shades and
		/// blocks the project list and shows the localized loading text.
		/// </summary>
		private bool _bLoadingVisible = false;

		[Inject]
		private IStringLocalizer<Resource> Localizer { get; set; } = null!;

		[Parameter, EditorRequired]
		public required ContactTab Tab { get; set; }

		protected override async Task OnInitializedAsync()
		{
			// Raised before the first render so the loading panel is already shown on the first
			// paint.
			_bLoadingVisible = true;
			
			await base.OnInitializedAsync();
		}

		/// <summary>
		/// Called by the two action buttons with true or false. The callbacks are created with this
		/// component as receiver, so Blazor re-renders after the handler and the body switches
		/// layout without an explicit StateHasChanged.
		/// </summary>
		private void ToggleProjectListView(bool isDetailsView)
		{
			IsDetailsViewProjectList = isDetailsView;
		}

		public async Task OnRowClick(GridRowClickEventArgs args)
		{}

		/// <summary>
		/// Returns the _projectList instance itself rather than a copy, so the grid's Data
		/// parameter and the card loop see the same list object; the empty list created first is
		/// replaced before the return.
		/// </summary>
		private List<ProjectListEntry> DynamicProjectList(string SearchString = "")
		{
			var list = new List<ProjectListEntry>() {};

			list = _projectList;
					
			return list;
		}

		private async Task OnItemClickIcon(ProjectListEntry? item)
		{
		}

		/// <summary>
		/// Header actions and body are handed to ViewLayout as RenderFragment delegates, so
		/// BuildViewActions and BuildViewBody run whenever ViewLayout renders those areas and pick
		/// up the current field values.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<ViewLayout>(0);
			builder.AddComponentParameter(1, "ViewHeaderInline", true);
			builder.AddComponentParameter(2, "ViewHeadline", Localizer["AssignedProjects"].Value + " " + Tab.Name);
			builder.AddComponentParameter(3, "ViewActions", (RenderFragment)BuildViewActions);
			builder.AddComponentParameter(4, "ViewBody", (RenderFragment)BuildViewBody);
			builder.CloseComponent();
		}

		private void BuildViewActions(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-view-actions");

			builder.OpenComponent<DxButton>(2);
			builder.AddComponentParameter(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(true)));
			builder.AddComponentParameter(4, "CssClass", "pdm-icon-only-btn");
			// The two buttons receive opposite flag values, so their data-active states always
			// reflect opposite layouts: the first button selects the grid, the second the cards.
			builder.AddComponentParameter(5, "data-active", BoolExtension.ConvertToCssString(IsDetailsViewProjectList));
			builder.AddComponentParameter(6, "IconCssClass", "ph-thin ph-list-dashes");
			builder.CloseComponent();

			builder.AddMarkupContent(7, "\r\n");

			builder.OpenComponent<DxButton>(8);
			builder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleProjectListView(false)));
			builder.AddComponentParameter(10, "CssClass", "pdm-icon-only-btn");
			builder.AddComponentParameter(11, "data-active", BoolExtension.ConvertToCssString(!IsDetailsViewProjectList));
			builder.AddComponentParameter(12, "IconCssClass", "ph-thin ph-dots-nine");
			builder.CloseComponent();

			builder.CloseElement();
		}

		private void BuildViewBody(RenderTreeBuilder builder)
		{
			// The project list is passed as ChildContent, so it renders under the panel; shading
			// and IsContentBlocked cover it while Visible is true.
			builder.OpenComponent<DxLoadingPanel>(0);
			builder.AddComponentParameter(1, "ApplyBackgroundShading", true);
			builder.AddComponentParameter(2, "IndicatorAreaVisible", false);
			builder.AddComponentParameter(3, "IsContentBlocked", true);
			builder.AddComponentParameter(4, "Text", Localizer["ProjectsAreLoading"].Value);
			builder.AddComponentParameter(5, "Visible", _bLoadingVisible);
			// Writes the panel's own visibility changes back into _bLoadingVisible, so the next
			// render passes the same value instead of the stale one.
			builder.AddComponentParameter(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { _bLoadingVisible = value; }));
			builder.AddComponentParameter(7, "ChildContent", (RenderFragment)BuildProjectList);
			builder.CloseComponent();
		}

		private void BuildProjectList(RenderTreeBuilder builder)
		{
			// Grid and card branches use separate sequence ranges (0–14 and 20–27), so the two
			// modes never share frame sequence numbers when the diff compares renders.
			if (IsDetailsViewProjectList)
			{
				builder.OpenComponent<DxGrid>(0);
				builder.AddComponentParameter(1, "AllowSelectRowByClick", true);
				builder.AddComponentParameter(2, "CssClass", "pdm-grid");
				// DynamicProjectList is evaluated here and again for VirtualScrollingEnabled; both
				// calls return the same list.
				builder.AddComponentParameter(3, "Data", DynamicProjectList(SearchStringText));
				builder.AddComponentParameter(4, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
				builder.AddComponentParameter(5, "FooterDisplayMode", GridFooterDisplayMode.Always);
				builder.AddComponentParameter(6, "PageSize", 10);
				builder.AddComponentParameter(7, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClick));
				builder.AddComponentParameter(8, "SelectionMode", GridSelectionMode.Single);
				builder.AddComponentParameter(9, "SkeletonRowsEnabled", (bool?)true);
				// Example: 10 entries fit one page of PageSize 10 and leave virtual scrolling off,
				// while 11 entries switch it on.
				builder.AddComponentParameter(10, "VirtualScrollingEnabled", DynamicProjectList(SearchStringText).Count > 10);
				// Shown when the list has no rows. The message is fixed markup, not a Localizer
				// lookup like the column captions.
				builder.AddComponentParameter(11, "EmptyDataAreaTemplate", (RenderFragment<GridEmptyDataAreaTemplateContext>)(row => emptyBuilder =>
				{
					emptyBuilder.AddMarkupContent(0, "Es konnten keine Projekte gefunden werden.");
				}));
				builder.AddComponentParameter(12, "Columns", (RenderFragment)BuildGridColumns);
				// Footer count over the displayname column. With FooterDisplayMode.Always, this
				// footer also appears when the list is empty.
				builder.AddComponentParameter(13, "TotalSummary", (RenderFragment)(summaryBuilder =>
				{
					summaryBuilder.OpenComponent<DxGridSummaryItem>(0);
					summaryBuilder.AddComponentParameter(1, "FieldName", "displayname");
					summaryBuilder.AddComponentParameter(2, "SummaryType", GridSummaryItemType.Count);
					summaryBuilder.CloseComponent();
				}));
				builder.AddComponentReferenceCapture(14, value => _projectListReference = (DxGrid)value);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "pdm-project-card-view");

				// One Card per entry. Sequence numbers 22–27 repeat on every pass, which is the
				// usual pattern for content built in a loop.
				foreach (var item in DynamicProjectList(SearchStringText))
				{
					builder.OpenComponent<Card>(22);
					// The lambda captures the foreach variable, which C# binds afresh for each
					// iteration, so every card's click passes its own entry.
					builder.AddComponentParameter(23, "Click", EventCallback.Factory.Create(this, new Func<Task>(() => OnItemClickIcon(item))));
					builder.AddComponentParameter(24, "CardHeader", (RenderFragment)(headerBuilder =>
					{
						headerBuilder.OpenElement(0, "img");
						headerBuilder.AddAttribute(1, "class", "pdm-card-img");
						// The card header uses item.icon directly as the image URL, the same field
						// that the grid's icon column reads.
						headerBuilder.AddAttribute(2, "src", item.icon);
						headerBuilder.CloseElement();
					}));
					builder.AddComponentParameter(25, "CardTitle", (RenderFragment)(titleBuilder =>
					{
						titleBuilder.AddContent(0, item.name);
					}));
					builder.AddComponentParameter(26, "CardSubtitle", (RenderFragment)(subtitleBuilder =>
					{
						subtitleBuilder.AddContent(0, item.created);
					}));
					builder.AddComponentParameter(27, "CardFooter", (RenderFragment)(footerBuilder =>
					{
						// The footer reads as the localized LastOpenedAt label, a space, then the
						// entry's lastedopened value.
						footerBuilder.AddContent(0, Localizer["LastOpenedAt"].Value);
						footerBuilder.AddContent(1, " ");
						footerBuilder.AddContent(2, item.lastedopened);
					}));
					builder.CloseComponent();
				}

				builder.CloseElement();
			}
		}

		/// <summary>
		/// Defines five columns in fixed order: icon image, name, creation date, last opened, and
		/// action icons. Each column opens at a multiple of ten, so its parameters keep their own
		/// sequence range.
		/// </summary>
		private void BuildGridColumns(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DxGridDataColumn>(0);
			builder.AddComponentParameter(1, "AllowSort", (bool?)false);
			builder.AddComponentParameter(2, "Caption", " ");
			builder.AddComponentParameter(3, "FieldName", "icon");
			builder.AddComponentParameter(4, "ShowInColumnChooser", false);
			builder.AddComponentParameter(5, "Width", "7.5rem");
			// The icon cell uses the field's display text as the img src, so values in icon must
			// be usable image URLs.
			builder.AddComponentParameter(6, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
			{
				cellBuilder.OpenElement(0, "img");
				cellBuilder.AddAttribute(1, "alt", "Data Icon");
				cellBuilder.AddAttribute(2, "class", "pdm-grid-image");
				cellBuilder.AddAttribute(3, "src", context.DisplayText);
				cellBuilder.CloseElement();
			}));
			builder.CloseComponent();

			builder.OpenComponent<DxGridDataColumn>(10);
			builder.AddComponentParameter(11, "Caption", Localizer["Name"].Value);
			builder.AddComponentParameter(12, "FieldName", "displayname");
			// The name column is given 100% width while the other columns have fixed rem widths.
			builder.AddComponentParameter(13, "Width", "100%");
			builder.CloseComponent();

			builder.OpenComponent<DxGridDataColumn>(20);
			builder.AddComponentParameter(21, "Caption", Localizer["DateCreated"].Value);
			// Shows created as two-digit day, two-digit month and four-digit year, separated by
			// dots.
			builder.AddComponentParameter(22, "DisplayFormat", "dd.MM.yyyy");
			builder.AddComponentParameter(23, "FieldName", "created");
			builder.AddComponentParameter(24, "Width", "8rem");
			builder.CloseComponent();

			builder.OpenComponent<DxGridDataColumn>(30);
			builder.AddComponentParameter(31, "Caption", Localizer["LastOpenedAt"].Value);
			builder.AddComponentParameter(32, "FieldName", "lastedopened");
			builder.AddComponentParameter(33, "Width", "11rem");
			builder.AddComponentParameter(34, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
			{
				cellBuilder.OpenElement(0, "div");
				cellBuilder.AddAttribute(1, "class", "pdm-last-opened-column");
				cellBuilder.AddContent(2, context.DisplayText);
				cellBuilder.CloseElement();
			}));
			builder.CloseComponent();

			builder.OpenComponent<DxGridDataColumn>(40);
			builder.AddComponentParameter(41, "AllowSort", (bool?)false);
			builder.AddComponentParameter(42, "Caption", " ");
			builder.AddComponentParameter(43, "FieldName", "Actions");
			builder.AddComponentParameter(44, "ShowInColumnChooser", false);
			builder.AddComponentParameter(45, "Width", "5rem");
			builder.AddComponentParameter(46, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
			{
				// Static HTML: its onclick attributes are plain DOM handlers calling a
				// browser-side OnBookmarkClick function, not Blazor event callbacks, so no C#
				// method of this component runs on click.
				cellBuilder.AddMarkupContent(0, "<div class=\"pdm-grid-actions\"><i class=\"ph-thin ph-bookmark-simple\" onclick=\"OnBookmarkClick()\"></i>\r\n<i class=\"ph-thin ph-dots-three\" onclick=\"OnBookmarkClick()\"></i></div>");
			}));
			builder.CloseComponent();
		}
	}
}

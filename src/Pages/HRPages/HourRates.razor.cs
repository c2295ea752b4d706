/*
 * Renders an HR page as a DevExpress grid layout built directly in BuildRenderTree, with a header
 * toolbar, a flyout navigation column, a collapsible sub-navigation column and a content area that
 * holds an employee grid above a details panel. OnParametersSetAsync loads the employees from a
 * web API and binds them to the DxGrid. The grid's selection is stored in SelectedContactItem, and
 * the details component receives it on the next render. IsSubNavBarExpanded is the shared layout
 * state: its setter recomputes the column start and span fields and the sub-nav CSS class, which
 * the render code then reads. After the first render that has data, OnAfterRenderAsync selects a
 * row through the captured grid reference.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using pdmBusinessLogic.Views.HR;
using DorlaBex.Shared.Components.Flyouts;
using DorlaBex.Shared.Components.HR;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Pages.HRPages
{
	[Authorize]
	public class HourRates : ComponentBase
	{
		/// <summary>
		/// The layout size properties below read from this separately constructed instance, not
		/// from the injected GlobalService property.
		/// </summary>
		private IGlobalService gs = new GlobalService();

		[Inject]
		public IAccountService AccountService { get; set; } = default!;
		[Inject]
		private IGlobalService GlobalService { get; set; } = default!;
		[Inject]
		private HttpClient Http { get; set; } = default!;

		[Inject]
		IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = default!;

		// debug
		bool localCssDebugFlag = false;

		/// <summary>
		/// Open state of the two flyouts, keyed by the strings that ToggleIsOpen receives;
		/// BuildFlyoutNavigation reads both keys with the indexer, so renaming either key means
		/// changing those lookups as well, or the render throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, bool> d_isToggleOpen = new Dictionary<string, bool>()
		{
			{ "Favorites", false},
			{ "AllFolders", false},
		};

		// Local css classes for css debug
		string LocalCssDebugStyle_01 => localCssDebugFlag == true ? "bg-danger" : "PDM-Empty-Class";
		/// <summary>
		/// When the flag is off, each debug style falls back to the same placeholder class, so the
		/// layout items always get a non-null CssClass.
		/// </summary>
		string LocalCssDebugStyle_02 => localCssDebugFlag == true ? "bg-info" : "PDM-Empty-Class";
		string LocalCssDebugStyle_03 => localCssDebugFlag == true ? "bg-warning" : "PDM-Empty-Class";


		/// <summary>
		/// These pass through the gs sizes as CSS length strings, which feed the column widths,
		/// SidebarWidth and the employee list height.
		/// </summary>
		string FlyoutNavBarWidth => gs.FlyoutNavBarWidth;
		string FlyoutNavBarButtonWidth => gs.FlyoutNavBarButtonWidth;
		string SubNavBarWidth => gs.SubNavBarWidth;
		string ContentListHeight => gs.ContentListHeight;

		/// <summary>
		/// Collapses the second layout column to zero width when the sub-nav is hidden; collapsed,
		/// the columns become FlyoutNavBarWidth, 0px and two unsized columns.
		/// </summary>
		string SidebarWidth
		{
			get
			{
				return IsSubNavBarExpanded == true ? SubNavBarWidth : $"0px";
			}
		}

		/// <summary>
		/// The debug styles are computed properties, so the flipped flag changes the classes at the
		/// next render.
		/// </summary>
		void ToggleDebugFlag()
		{
			localCssDebugFlag = !localCssDebugFlag;
		}

		/// <summary>
		/// Leaves the given key as the only open flyout. For example, ToggleIsOpen("Favorites")
		/// sets Favorites true and AllFolders false. A key that is not in the dictionary closes
		/// both flyouts, because no entry matches it.
		/// </summary>
		void ToggleIsOpen(string openToggleKey)
		{
			foreach (var items in d_isToggleOpen)
			{
				if (items.Key == openToggleKey)
				{
					d_isToggleOpen[openToggleKey] = true;
				}
				else
				{
					d_isToggleOpen[items.Key] = false;
				}
			}
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
		}

		/// <summary>
		/// Stays null until OnParametersSetAsync finishes its request; OnAfterRenderAsync treats
		/// null as not loaded yet.
		/// </summary>
		private List<pdmBusinessLogic.Views.HR.Employee_Web> EmployeeData { get; set; } = null;

		private void OnToggleClick()
		{
			// Goes through the setter, so the column fields and NavMenuCssClass change along with
			// the flag; InvokeAsync(StateHasChanged) then queues a render on the component's
			// dispatcher.
			IsSubNavBarExpanded = !IsSubNavBarExpanded;
			Logger.Info("render " + ShouldRender());
			InvokeAsync(StateHasChanged);
		}

		#region FlyoutNavBar Action

		/// <summary>
		/// The accordion handlers only write a log entry.
		/// </summary>
		private void OnHrItemClick(AccordionItemClickEventArgs args)
		{
			Logger.Info("OnHrItemClick");
		}

		private void OnHrItemCollapsed(AccordionItemClickEventArgs args)
		{
			Logger.Info("OnHrItemCollapsed");
		}

		private void OnHrItemExpanded()
		{
			Logger.Info("OnHrItemExpanded");
		}

		#endregion FlyoutNavBar Action

		private object Data { get; set; }

		private string SearchText { get; set; }

		private string GridSearchText { get; set; }

		/// <summary>
		/// Assigned by the reference capture in BuildEmployeeList, so it is null until the grid has
		/// rendered once.
		/// </summary>
		private IGrid PersonGrid { get; set; }

		/// <summary>
		/// The grid's current selection, written by SelectedDataItemChanged and handed to the
		/// details panel.
		/// </summary>
		private object SelectedContactItem { get; set; }

		[Parameter]
		public string StateCssClass { get; set; }

		/// <summary>
		/// Stays null until the expansion state first changes, because the setter assigns it only
		/// on a change and the field starts as true.
		/// </summary>
		private string NavMenuCssClass { get; set; }

		/// <summary>
		/// Starts expanded, which matches the initial column values (2, 2, 1, 1) declared below.
		/// </summary>
		bool _isSubNavBarExpanded = true;

		bool IsSubNavBarExpanded
		{
			get
			{
				return _isSubNavBarExpanded;
			}
			set
			{
				if (_isSubNavBarExpanded != value)
				{
					NavMenuCssClass = value == true ? "expand" : "collapse";
					_isSubNavBarExpanded = value;
				}

				// Recomputes the columns even when the value did not change. Expanded: the sub-nav
				// starts at column 1 with span 1 and the content starts at column 2 with span 2.
				// Collapsed: the sub-nav span drops to 0 and the content starts at column 1 with
				// span 3.
				if (_isSubNavBarExpanded == true)
				{
					startColumnContent = 2;
					spanColumnContent = 2;

					startColumnSubNavBar = 1;
					spanColumnSubNavBar = 1;
				}
				else
				{
					startColumnContent = 1;
					spanColumnContent = 3;

					startColumnSubNavBar = 1;
					spanColumnSubNavBar = 0;
				}
			}
		}

		/// <summary>
		/// Both placeholder instances are replaced by the reference captures during rendering.
		/// </summary>
		DxGridLayoutItem navbarRef = new DxGridLayoutItem();
		DxGridLayout GridLayoutRef = new DxGridLayout();

		public bool LoggedIn => AccountService.User != null;

		/// <summary>
		/// These initial values mirror the expanded branch of the IsSubNavBarExpanded setter.
		/// </summary>
		int startColumnContent = 2;
		int spanColumnContent = 2;

		int startColumnSubNavBar = 1;
		int spanColumnSubNavBar = 1;

		protected override async Task OnInitializedAsync()
		{
		}

		/// <summary>
		/// Ensures the preselection runs once for the component's lifetime.
		/// </summary>
		bool _rowPreselected;

		/// <summary>
		/// PersonGrid is only set by the reference capture during rendering, and the first render
		/// comes before the employees, so the row is preselected after the first render with data.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (!_rowPreselected && EmployeeData != null)
			{
				// The flag is set before the selection, so later renders, including any caused by
				// the selection itself, skip this block.
				_rowPreselected = true;
				// Visible index 3 is the fourth row in the grid's sorted order.
				PersonGrid.SelectRow(3, true);
			}
		}

		/// <summary>
		/// Runs on every parameter update, so each update fetches the list again and replaces
		/// EmployeeData. The render that follows the await is the one that gives the grid its rows.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			string methodurl = $"/hr/employees";
			// Passed to the request as the value named validonly.
			bool validonly = true;
			EmployeeData = await DataService.GetDataFromWebApi<List<pdmBusinessLogic.Views.HR.Employee_Web>, bool>(methodurl, validonly, "validonly");

			if (EmployeeData == null)
			{
				Logger.Info("noch null");
			}
			else
			{
				Logger.Info("OnParametersSetAsync EmployeeData.Count: +++ " + EmployeeData.Count);
			}
		}

		/// <summary>
		/// Returns raw HTML wrapped in MarkupString, so Blazor inserts the span without encoding
		/// it. Male and female produce the same person icon with a different colour class and
		/// tooltip; any other value produces plain text instead of an icon.
		/// </summary>
		public MarkupString GetIdentityTypeIconHtml(EIdentityType identitytype)
		{
			string iconhtml = "";
			switch (identitytype)
			{
				case EIdentityType.male:
					iconhtml = $"<span class='oi oi-person text-primary py-1 px-2' title='Herr'></span>";
					break;
				case EIdentityType.female:
					iconhtml = $"<span class='oi oi-person text-danger py-1 px-2' title='Frau'></span>";
					break;
				default:
					iconhtml = $"Unkown IdentityType";
					break;
			}
			return new MarkupString(iconhtml);
		}

		#region Layout

		/// <summary>
		/// Builds the markup that a .razor file would otherwise produce. Each lambda gets its own
		/// builder, so its sequence numbers restart at 0. The outer div fixes the page at 800px
		/// high and scrolls its overflow.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", "height: 800px; overflow-y: auto;");

			builder.OpenComponent<DxGridLayout>(2);
			builder.AddComponentParameter(3, "CssClass", "page-layout");
			builder.AddComponentParameter(4, "Rows", (RenderFragment)(rows =>
			{
				rows.OpenComponent<DxGridLayoutRow>(0);
				rows.AddComponentParameter(1, "Areas", "header header header header");
				rows.AddComponentParameter(2, "Height", "auto");
				rows.CloseComponent();

				rows.OpenComponent<DxGridLayoutRow>(3);
				// The second row's areas follow the expansion state: "toggler navbar card card"
				// when expanded, and "toggler card card card" when the navbar column is hidden.
				rows.AddComponentParameter(4, "Areas", IsSubNavBarExpanded ? "toggler navbar card card" : "toggler card card card");
				rows.CloseComponent();
			}));
			// There are four columns: the flyout width, SidebarWidth, and two unsized columns that
			// share the remaining space.
			builder.AddComponentParameter(5, "Columns", (RenderFragment)(columns =>
			{
				columns.OpenComponent<DxGridLayoutColumn>(0);
				columns.AddComponentParameter(1, "Width", FlyoutNavBarWidth);
				columns.CloseComponent();

				columns.OpenComponent<DxGridLayoutColumn>(2);
				columns.AddComponentParameter(3, "Width", SidebarWidth);
				columns.CloseComponent();

				columns.OpenComponent<DxGridLayoutColumn>(4);
				columns.CloseComponent();

				columns.OpenComponent<DxGridLayoutColumn>(5);
				columns.CloseComponent();
			}));
			builder.AddComponentParameter(6, "Items", (RenderFragment)BuildLayoutItems);
			builder.AddComponentReferenceCapture(7, value => GridLayoutRef = (DxGridLayout)value);
			builder.CloseComponent();

			builder.CloseElement();
		}

		/// <summary>
		/// The header spans all four columns in row 0, and the flyout navigation sits in column 0
		/// of row 1. The sub-nav and content items take their positions from the fields the setter
		/// maintains, so a toggle moves them without any change here.
		/// </summary>
		private void BuildLayoutItems(RenderTreeBuilder items)
		{
			// Header with toolbar
			items.OpenComponent<DxGridLayoutItem>(0);
			items.AddComponentParameter(1, "Column", 0);
			items.AddComponentParameter(2, "ColumnSpan", 4);
			items.AddComponentParameter(3, "CssClass", "layout-item");
			items.AddComponentParameter(4, "Row", 0);
			items.AddComponentParameter(5, "Template", (RenderFragment)(template =>
			{
				template.OpenComponent<HRMainToolBar>(0);
				template.CloseComponent();
			}));
			items.CloseComponent();

			// Flyout navigation
			items.OpenComponent<DxGridLayoutItem>(6);
			items.AddComponentParameter(7, "Column", 0);
			items.AddComponentParameter(8, "ColumnSpan", 1);
			items.AddComponentParameter(9, "CssClass", LocalCssDebugStyle_02);
			items.AddComponentParameter(10, "Row", 1);
			items.AddComponentParameter(11, "Template", (RenderFragment)BuildFlyoutNavigation);
			items.CloseComponent();

			// Sub navigation
			items.OpenComponent<DxGridLayoutItem>(12);
			items.AddComponentParameter(13, "Column", startColumnSubNavBar);
			items.AddComponentParameter(14, "ColumnSpan", spanColumnSubNavBar);
			items.AddComponentParameter(15, "CssClass", LocalCssDebugStyle_03);
			items.AddComponentParameter(16, "Row", 1);
			items.AddComponentParameter(17, "Template", (RenderFragment)(template =>
			{
				template.OpenComponent<HRSubNavBar>(0);
				template.AddComponentParameter(1, "StateCssClass", NavMenuCssClass);
				template.CloseComponent();
			}));
			// Records the sub-navigation item instance in navbarRef each time it renders.
			items.AddComponentReferenceCapture(18, value => navbarRef = (DxGridLayoutItem)value);
			items.CloseComponent();

			// Content
			items.OpenComponent<DxGridLayoutItem>(19);
			items.AddComponentParameter(20, "Column", startColumnContent);
			items.AddComponentParameter(21, "ColumnSpan", spanColumnContent);
			items.AddComponentParameter(22, "Row", 1);
			items.AddComponentParameter(23, "Template", (RenderFragment)BuildContent);
			items.CloseComponent();
		}

		/// <summary>
		/// The toggle button receives the current expansion state and OnToggleClick. The two
		/// rotated buttons are visible only while the sub-nav is collapsed, and each one opens its
		/// flyout through ToggleIsOpen. Each flyout uses its button's Id as the PositionTarget
		/// selector, so the Id values and the "#navbtn-..." strings must stay in step.
		/// </summary>
		private void BuildFlyoutNavigation(RenderTreeBuilder template)
		{
			template.OpenElement(0, "div");

			template.OpenComponent<FlyoutNavBarToggleButton>(1);
			template.AddComponentParameter(2, "CssClassParam", "PDM-FlyoutNavBar-Button");
			template.AddComponentParameter(3, "FlyoutNavBarWidth", FlyoutNavBarWidth);
			template.AddComponentParameter(4, "IsSubNavBarExpanded", IsSubNavBarExpanded);
			template.AddComponentParameter(5, "OnToggleClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnToggleClick));
			template.AddComponentParameter(6, "RenderStyleModeParam", ButtonRenderStyleMode.Contained);
			template.AddComponentParameter(7, "RenderStyleParam", ButtonRenderStyle.Secondary);
			template.CloseComponent();

			template.OpenComponent<DxButton>(8);
			template.AddComponentParameter(9, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleIsOpen("Favorites")));
			template.AddComponentParameter(10, "CssClass", "PDM-Rotate-Text PDM-FlyoutNavBar-Button");
			template.AddComponentParameter(11, "Id", "navbtn-Favorites");
			template.AddComponentParameter(12, "RenderStyle", ButtonRenderStyle.Secondary);
			template.AddComponentParameter(13, "RenderStyleMode", ButtonRenderStyleMode.Contained);
			template.AddComponentParameter(14, "Text", Localizer["Favorites"].Value);
			template.AddComponentParameter(15, "Visible", !IsSubNavBarExpanded);
			template.CloseComponent();

			template.OpenComponent<DxButton>(16);
			template.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleIsOpen("AllFolders")));
			template.AddComponentParameter(18, "CssClass", "PDM-Rotate-Text PDM-FlyoutNavBar-Button");
			template.AddComponentParameter(19, "Id", "navbtn-AllFolders");
			template.AddComponentParameter(20, "RenderStyle", ButtonRenderStyle.Secondary);
			template.AddComponentParameter(21, "RenderStyleMode", ButtonRenderStyleMode.Contained);
			template.AddComponentParameter(22, "Text", Localizer["All Folders"].Value);
			template.AddComponentParameter(23, "Visible", !IsSubNavBarExpanded);
			template.CloseComponent();

			template.CloseElement();

			// The flyouts are added after the div closes, and each one reads its open flag from
			// d_isToggleOpen at render time.
			template.OpenComponent<FlyoutAllFolders>(24);
			template.AddComponentParameter(25, "b_isToggleOpen", d_isToggleOpen["AllFolders"]);
			template.AddComponentParameter(26, "s_PositionTarget", "#navbtn-AllFolders");
			template.AddComponentParameter(27, "s_RestrictionTarget", "#Navigation-Flyout-Overview");
			template.CloseComponent();

			template.OpenComponent<FlyoutFavorites>(28);
			template.AddComponentParameter(29, "b_isToggleOpen", d_isToggleOpen["Favorites"]);
			template.AddComponentParameter(30, "s_PositionTarget", "#navbtn-Favorites");
			template.AddComponentParameter(31, "s_RestrictionTarget", "#Navigation-Flyout-Overview");
			template.CloseComponent();
		}

		/// <summary>
		/// Nests a one-column layout in the content item, with the employee list in the top half
		/// and the details panel filling the rest.
		/// </summary>
		private void BuildContent(RenderTreeBuilder template)
		{
			template.OpenComponent<DxGridLayout>(0);
			template.AddComponentParameter(1, "CssClass", "page-layout");
			template.AddComponentParameter(2, "Rows", (RenderFragment)(rows =>
			{
				rows.OpenComponent<DxGridLayoutRow>(0);
				rows.AddComponentParameter(1, "Areas", "personlist");
				rows.AddComponentParameter(2, "Height", "50%");
				rows.CloseComponent();

				rows.OpenComponent<DxGridLayoutRow>(3);
				rows.AddComponentParameter(4, "Areas", "persondetails");
				rows.AddComponentParameter(5, "Height", "Auto");
				rows.CloseComponent();
			}));
			template.AddComponentParameter(3, "Columns", (RenderFragment)(columns =>
			{
				columns.OpenComponent<DxGridLayoutColumn>(0);
				columns.CloseComponent();
			}));
			template.AddComponentParameter(4, "Items", (RenderFragment)(items =>
			{
				items.OpenComponent<DxGridLayoutItem>(0);
				items.AddComponentParameter(1, "Area", "personlist");
				items.AddComponentParameter(2, "CssClass", LocalCssDebugStyle_01);
				items.AddComponentParameter(3, "Template", (RenderFragment)BuildEmployeeList);
				items.CloseComponent();

				items.OpenComponent<DxGridLayoutItem>(4);
				items.AddComponentParameter(5, "Area", "persondetails");
				items.AddComponentParameter(6, "CssClass", "content px-4 layout-item ");
				items.AddComponentParameter(7, "Template", (RenderFragment)(details =>
				{
					details.OpenComponent<HRHourRatesDetails>(0);
					// The "as" cast passes null while nothing is selected or when the selection is
					// not an Employee_Web.
					details.AddComponentParameter(1, "SingleContact", SelectedContactItem as Employee_Web);
					details.CloseComponent();
				}));
				items.CloseComponent();
			}));
			template.CloseComponent();
		}

		/// <summary>
		/// Binds a single-selection grid to EmployeeData, where a click selects a row. The
		/// SortIndex values sort by namestring first, then firstnames, then identitytype, all
		/// ascending.
		/// </summary>
		private void BuildEmployeeList(RenderTreeBuilder template)
		{
			template.OpenElement(0, "div");
			template.AddAttribute(1, "style", "height: " + ContentListHeight + "; overflow-y: auto;");

			template.OpenComponent<DxGrid>(2);
			template.AddComponentParameter(3, "AllowSelectRowByClick", true);
			template.AddComponentParameter(4, "CssClass", "PDM-Grid-Height-Medium");
			template.AddComponentParameter(5, "Data", EmployeeData);
			template.AddComponentParameter(6, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
			template.AddComponentParameter(7, "SearchText", GridSearchText);
			template.AddComponentParameter(8, "SelectionMode", GridSelectionMode.Single);
			template.AddComponentParameter(9, "ShowGroupPanel", true);
			template.AddComponentParameter(10, "VirtualScrollingEnabled", true);
			template.AddComponentParameter(11, "SelectedDataItem", SelectedContactItem);
			// The callback is created with this component as its receiver, so assigning the
			// selection re-renders the page and the details panel picks up the new item.
			template.AddComponentParameter(12, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, (object value) => { SelectedContactItem = value; }));
			template.AddComponentParameter(13, "Columns", (RenderFragment)(columns =>
			{
				columns.OpenComponent<DxGridDataColumn>(0);
				columns.AddComponentParameter(1, "Caption", "");
				columns.AddComponentParameter(2, "FieldName", "identitytype");
				columns.AddComponentParameter(3, "SortIndex", 3);
				columns.AddComponentParameter(4, "SortOrder", GridColumnSortOrder.Ascending);
				columns.AddComponentParameter(5, "Width", "80px");
				// Casts each row to Employee_Web and converts its identitytype to EIdentityType to
				// choose the icon.
				columns.AddComponentParameter(6, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
				{
					cell.AddContent(0, GetIdentityTypeIconHtml((EIdentityType)(context.DataItem as Employee_Web).identitytype));
				}));
				columns.CloseComponent();

				columns.OpenComponent<DxGridDataColumn>(7);
				columns.AddComponentParameter(8, "Caption", "Vorname(n)");
				columns.AddComponentParameter(9, "FieldName", "firstnames");
				columns.AddComponentParameter(10, "SortIndex", 2);
				columns.AddComponentParameter(11, "SortOrder", GridColumnSortOrder.Ascending);
				columns.CloseComponent();

				columns.OpenComponent<DxGridDataColumn>(12);
				columns.AddComponentParameter(13, "Caption", "Name");
				columns.AddComponentParameter(14, "FieldName", "namestring");
				columns.AddComponentParameter(15, "SortIndex", 1);
				columns.AddComponentParameter(16, "SortOrder", GridColumnSortOrder.Ascending);
				columns.CloseComponent();
			}));
			// Shows a count of rows, taken over the namestring field.
			template.AddComponentParameter(14, "TotalSummary", (RenderFragment)(summary =>
			{
				summary.OpenComponent<DxGridSummaryItem>(0);
				summary.AddComponentParameter(1, "FieldName", "namestring");
				summary.AddComponentParameter(2, "SummaryType", GridSummaryItemType.Count);
				summary.CloseComponent();
			}));
			// Fills PersonGrid so that OnAfterRenderAsync can call SelectRow on it.
			template.AddComponentReferenceCapture(15, value => PersonGrid = (DxGrid)value);
			template.CloseComponent();

			template.CloseElement();
		}

		#endregion Layout
	}
}

/*
 * Shows the phone records of one contact in a sortable, filterable grid. Each time parameters are
 * set, OnParametersSetAsync reads the id from SingleContact. It then either fetches the phone list
 * through DataService or falls back to an empty list, and keeps the result in o_phones.
 * BuildRenderTree puts a short text line above a DevExpress grid whose five columns bind to that
 * list by field name.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using pdmBusinessLogic.Views.Projects;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;


namespace DorlaBex.Shared.Components.Contacts
{
	public class ShowPhones : ComponentBase
	{
		// -------------------
		// Parameter
		// -------------------

		[Microsoft.AspNetCore.Components.Parameter]
		public ProjectAdress SingleContact { get; set; }

		[Microsoft.AspNetCore.Components.Parameter]
		public bool FirstClick { get; set; }


		// -------------------
		// Data
		// -------------------
		public bool b_firstClick { get; set; } = false;

		// DATA phones
		private List<ProjectPhone> o_phones = new List<ProjectPhone>();

		// -------------------
		// Life-Cycle get phones from WebApi
		//
		protected override async Task OnParametersSetAsync()
		{

			// SingleContact must be supplied by the parent, because its ci_id is read here without
			// a check. The method runs on the first render and again whenever the parent
			// re-renders with parameters of reference type, so the phones are fetched again each
			// time.
			long personId = SingleContact.ci_id;

			Logger.ClassInfo(MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, $"+++ShowPhonesAsync+++ Person: {personId.ToString()}!!");

			// An id of 0 skips the request and shows an empty list.
			if (personId != 0)
				o_phones = await DataService.GetDataFromWebApi<List<ProjectPhone>, long>(
					"/project/phones", personId, "ci_id");
			else
				o_phones = new List<ProjectPhone>();

			// The base call follows the fetch, so o_phones holds the new list by the time the
			// framework renders after this task completes.
			await base.OnParametersSetAsync();
		}

		/// <summary>
		/// This and the remaining lifecycle overrides only forward to their base implementations.
		/// </summary>
		protected override void OnParametersSet()
		{
			base.OnParametersSet();
		}

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
		}

		// -------------------
		// Layout
		// -------------------
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Emits a literal hyphen and a line break as text ahead of the grid. Because it takes
			// sequence 0, the grid's sequence numbers start at 1.
			builder.AddMarkupContent(0, "-\r\n");

			// Sequence numbers continue without repeats into the column fragment, so the renderer
			// can match frames between renders.
			builder.OpenComponent<DxGrid>(1);
			builder.AddComponentParameter(2, "AllowSelectRowByClick", true);
			builder.AddComponentParameter(3, "CssClass", "PDM-Grid-Height-Low");
			builder.AddComponentParameter(4, "Data", o_phones);
			builder.AddComponentParameter(5, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
			builder.AddComponentParameter(6, "SelectionMode", GridSelectionMode.Single);
			builder.AddComponentParameter(7, "ShowGroupPanel", true);
			builder.AddComponentParameter(8, "VirtualScrollingEnabled", true);
			builder.AddAttribute(9, "Columns", (RenderFragment)(columnBuilder =>
			{
				columnBuilder.OpenComponent<DxGridDataColumn>(10);
				columnBuilder.AddComponentParameter(11, "Caption", "Typ");
				// FieldName strings must match property names on ProjectPhone; here the type
				// column reads contacttype_name_de and the number column reads displaynumber.
				columnBuilder.AddComponentParameter(12, "FieldName", "contacttype_name_de");
				// SortIndex gives the sort priority. Rows sort by contacttype_name_de descending
				// first, then by displaynumber, country_name, isprivate and phoneremark ascending,
				// with each later column only ordering rows that tie on the earlier ones.
				columnBuilder.AddComponentParameter(13, "SortIndex", 1);
				columnBuilder.AddComponentParameter(14, "SortOrder", GridColumnSortOrder.Descending);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(15);
				columnBuilder.AddComponentParameter(16, "Caption", "Nummer");
				columnBuilder.AddComponentParameter(17, "FieldName", "displaynumber");
				columnBuilder.AddComponentParameter(18, "SortIndex", 2);
				columnBuilder.AddComponentParameter(19, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(20);
				columnBuilder.AddComponentParameter(21, "Caption", "Land");
				columnBuilder.AddComponentParameter(22, "FieldName", "country_name");
				columnBuilder.AddComponentParameter(23, "SortIndex", 3);
				columnBuilder.AddComponentParameter(24, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(25);
				columnBuilder.AddComponentParameter(26, "Caption", "Privat");
				columnBuilder.AddComponentParameter(27, "FieldName", "isprivate");
				columnBuilder.AddComponentParameter(28, "SortIndex", 4);
				columnBuilder.AddComponentParameter(29, "SortOrder", GridColumnSortOrder.Ascending);
				// This is the only column in the grid with a fixed width.
				columnBuilder.AddComponentParameter(30, "Width", "120px");
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(31);
				columnBuilder.AddComponentParameter(32, "Caption", "Bemerkung");
				columnBuilder.AddComponentParameter(33, "FieldName", "phoneremark");
				columnBuilder.AddComponentParameter(34, "SortIndex", 5);
				columnBuilder.AddComponentParameter(35, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}

		// -------------------
		// Localization
		// -------------------
		[Microsoft.AspNetCore.Components.Inject]
		private IStringLocalizer<Resource> Localizer { get; set; }
	}
}

/*
 * Shows the econtact records of one contact in a sortable, filterable grid. Each time parameters
 * are set, OnParametersSetAsync reads the id from SingleContact. It then either fetches the
 * matching list through DataService or falls back to an empty list, and stores the result in
 * o_econtacts. BuildRenderTree passes that list to a DevExpress grid with five columns that are
 * bound by field name.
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
	public class ShowEcontacts : ComponentBase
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

		// DATA ecotacts
		private List<ProjectEcontact> o_econtacts = new List<ProjectEcontact>();

		// -------------------
		// Life-Cycle get econtacts
		// -------------------
		protected override async Task OnParametersSetAsync()
		{

			// SingleContact must be supplied by the parent, because its ci_id is read here without
			// a check. Blazor runs this method on the first render and again whenever the parent
			// re-renders with parameters of reference type, so the list is fetched again each
			// time.
			long personId = SingleContact.ci_id;

			Logger.ClassInfo(MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, $"+++ShowEcontactsAsync+++ Person: {personId.ToString()}!!");

			// An id of 0 skips the request and shows an empty list.
			if (personId != 0)
				o_econtacts = await DataService.GetDataFromWebApi<List<ProjectEcontact>, long>(
					"/project/econtacts", personId, "ci_id");
			else
				o_econtacts = new List<ProjectEcontact>();

			// The base call comes after the fetch, so o_econtacts has already been replaced when
			// the framework renders once this task completes.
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
			// Sequence numbers run on from the grid into the column fragment without repeating,
			// which lets the renderer diff the tree between renders.
			builder.OpenComponent<DxGrid>(0);
			builder.AddComponentParameter(1, "AllowSelectRowByClick", true);
			builder.AddComponentParameter(2, "CssClass", "PDM-Grid-Height-Low");
			builder.AddComponentParameter(3, "Data", o_econtacts);
			builder.AddComponentParameter(4, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
			builder.AddComponentParameter(5, "SelectionMode", GridSelectionMode.Single);
			builder.AddComponentParameter(6, "ShowGroupPanel", true);
			builder.AddComponentParameter(7, "VirtualScrollingEnabled", true);
			builder.AddAttribute(8, "Columns", (RenderFragment)(columnBuilder =>
			{
				columnBuilder.OpenComponent<DxGridDataColumn>(9);
				columnBuilder.AddComponentParameter(10, "Caption", "Typ");
				// FieldName strings must match property names on ProjectEcontact, and a mismatch
				// only shows up at run time.
				columnBuilder.AddComponentParameter(11, "FieldName", "contacttype");
				// SortIndex sets the sort priority. Rows sort first by contacttype descending,
				// then by contactdata, country_name, isprivate and econtactremark ascending, and
				// each later column only breaks ties left by the earlier ones.
				columnBuilder.AddComponentParameter(12, "SortIndex", 1);
				columnBuilder.AddComponentParameter(13, "SortOrder", GridColumnSortOrder.Descending);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(14);
				columnBuilder.AddComponentParameter(15, "Caption", "Nummer");
				columnBuilder.AddComponentParameter(16, "FieldName", "contactdata");
				columnBuilder.AddComponentParameter(17, "SortIndex", 2);
				columnBuilder.AddComponentParameter(18, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(19);
				columnBuilder.AddComponentParameter(20, "Caption", "Land");
				columnBuilder.AddComponentParameter(21, "FieldName", "country_name");
				columnBuilder.AddComponentParameter(22, "SortIndex", 3);
				columnBuilder.AddComponentParameter(23, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(24);
				columnBuilder.AddComponentParameter(25, "Caption", "Privat");
				columnBuilder.AddComponentParameter(26, "FieldName", "isprivate");
				columnBuilder.AddComponentParameter(27, "SortIndex", 4);
				columnBuilder.AddComponentParameter(28, "SortOrder", GridColumnSortOrder.Ascending);
				// This is the only column in this grid with a fixed width.
				columnBuilder.AddComponentParameter(29, "Width", "120px");
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(30);
				columnBuilder.AddComponentParameter(31, "Caption", "Bemerkung");
				columnBuilder.AddComponentParameter(32, "FieldName", "econtactremark");
				columnBuilder.AddComponentParameter(33, "SortIndex", 5);
				columnBuilder.AddComponentParameter(34, "SortOrder", GridColumnSortOrder.Ascending);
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

/*
 * Shows the role relations in which one contact is the source, in a sortable, filterable grid.
 * Each time parameters are set, OnParametersSetAsync reads the id from SingleContact. It then
 * either fetches the relations through DataService, passing the id under the name src_id, or falls
 * back to an empty list, and keeps the result in o_RoleRelations. BuildRenderTree binds that list
 * to a DevExpress grid with three columns.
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
	public class ShowRoleRelations : ComponentBase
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

		// DATA role relations
		private List<ProjectRoleRelation> o_RoleRelations = new List<ProjectRoleRelation>();

		// -------------------
		// Life-Cycle get role relations from WebApi
		// -------------------
		protected override async Task OnParametersSetAsync()
		{
			// The log entry is written before the id is read, so unlike the phone and econtact
			// grids it carries no person id.
			Logger.ClassInfo(MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, "+++ShowRoleRelations Async+++");

			// SingleContact must be supplied by the parent, since ci_id is read here without a
			// check. The fetch repeats on every parameter set, including each re-render of the
			// parent.
			long personId = SingleContact.ci_id;

			// An id of 0 skips the request and shows an empty list.
			if (personId != 0)
				o_RoleRelations = await DataService.GetDataFromWebApi<List<ProjectRoleRelation>, long>(
					"/project/rolerelationsforsource", personId, "src_id");
			else
				o_RoleRelations = new List<ProjectRoleRelation>();

			// The base call comes after the fetch, so the grid sees the new list on the render
			// that follows this task.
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
			// Parameters are listed in a different order than in the other grids. That is harmless
			// as long as each keeps a constant, rising sequence number.
			builder.OpenComponent<DxGrid>(0);
			builder.AddComponentParameter(1, "Data", o_RoleRelations);
			builder.AddComponentParameter(2, "VirtualScrollingEnabled", true);
			builder.AddComponentParameter(3, "ShowGroupPanel", true);
			builder.AddComponentParameter(4, "AllowSelectRowByClick", true);
			builder.AddComponentParameter(5, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
			builder.AddComponentParameter(6, "SelectionMode", GridSelectionMode.Single);
			// This grid uses a different height class from the phone and econtact grids.
			builder.AddComponentParameter(7, "CssClass", "PDM-Grid-Height-Medium-Test");
			builder.AddAttribute(8, "Columns", (RenderFragment)(columnBuilder =>
			{
				columnBuilder.OpenComponent<DxGridDataColumn>(9);
				// FieldName strings must match property names on ProjectRoleRelation and are only
				// checked at run time.
				columnBuilder.AddComponentParameter(10, "FieldName", "sourcename");
				columnBuilder.AddComponentParameter(11, "Caption", "Projektleiter(in)");
				columnBuilder.AddComponentParameter(12, "SortOrder", GridColumnSortOrder.Ascending);
				// Setting SortOrder before SortIndex has no effect on the result. Rows sort by
				// sourcename, then rolename, then subject_name, all ascending.
				columnBuilder.AddComponentParameter(13, "SortIndex", 1);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(14);
				columnBuilder.AddComponentParameter(15, "FieldName", "rolename");
				columnBuilder.AddComponentParameter(16, "Caption", "Rolle");
				columnBuilder.AddComponentParameter(17, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.AddComponentParameter(18, "SortIndex", 2);
				columnBuilder.CloseComponent();

				columnBuilder.OpenComponent<DxGridDataColumn>(19);
				columnBuilder.AddComponentParameter(20, "FieldName", "subject_name");
				columnBuilder.AddComponentParameter(21, "Caption", "Rolle Detail");
				columnBuilder.AddComponentParameter(22, "SortOrder", GridColumnSortOrder.Ascending);
				columnBuilder.AddComponentParameter(23, "SortIndex", 3);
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

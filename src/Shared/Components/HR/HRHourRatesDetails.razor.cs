/*
 * Code-behind for a Blazor component that takes one employee record as a parameter and keeps state
 * for an hour-rate entry: a date range and a factor.
 */
using System.Reflection;
using Microsoft.AspNetCore.Components;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using pdmBusinessLogic;
using pdmBusinessLogic.Views.HR;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Shared.Components.HR
{
	public partial class HRHourRatesDetails
	{
		private bool b_firstClickPhone = true;
		private bool b_firstClickEcontact = true;
		private bool b_firstClickRoleRelations = true;

		#region Parameter
		[Parameter]
		public Employee_Web SingleContact
		{
			get;
			set;
		}

		private List<Employee_Web> EmployeeData { get; set; }

		protected override async Task OnParametersSetAsync()
		{
			// Method and class names are read by reflection at run time, so the log entry follows
			// renames.
			Logger.ClassInfo(MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, "---");
		}


		/// <summary>
		/// Both dates start at the current local time when the component is created.
		/// </summary>
		private DateTime? DateTimeValueFrom { get; set; } = DateTime.Now;
		private DateTime? DateTimeValueTo { get; set; } = DateTime.Now;
		private decimal FactorlValue { get; set; } = (decimal)1.0;


		#endregion
	}
}

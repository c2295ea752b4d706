using System;

namespace pdmBusinessLogicWeb.Models.Report
{
    /// <summary>
    /// The parameters of the VAT summary report: the period and the expense type.
    /// </summary>
    public class SummaryVATParam
    {
        public DateTime DriveDateFrom { get; set; }
        public DateTime DriveDateTo { get; set; }
        public Guid ExpenseTypeID { get; set; }
    }
}

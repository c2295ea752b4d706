using System.Drawing.Printing;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using pdmBusinessLogicWeb.Models;
using pdmBusinessLogicWeb.Models.Report;
using DorlaBex.Models;

namespace DorlaBex.Pages.FinancePages;

public partial class VATSummary
{
    /// <summary>
    /// The form lays its captions out beside the editors; a smaller size puts them above.
    /// </summary>
    private SizeType IsMobileSizeType { get; set; } = SizeType.Large;

    /// <summary>
    /// The report's parameters: the current month and no expense type yet.
    /// </summary>
    private SummaryVATParam _summaryVATParam = new SummaryVATParam
    {
        DriveDateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1),
        DriveDateTo = DateTime.Today
    };

    /// <summary>
    /// Fixed list of the expense types offered in the expense type combo box.
    /// </summary>
    private readonly IEnumerable<ProductsComboBox> _expenseTypes = new List<ProductsComboBox>
    {
        new() { Id = new Guid("6f1c2a10-0000-4000-8000-000000000001"), Value = "Fahrtkosten" },
        new() { Id = new Guid("6f1c2a10-0000-4000-8000-000000000002"), Value = "Übernachtung" },
        new() { Id = new Guid("6f1c2a10-0000-4000-8000-000000000003"), Value = "Verpflegung" },
    };

    /// <summary>
    /// The report shown by the viewer; null until "Show report" is pressed.
    /// </summary>
    private XtraReport _report;

    private void OnStartDateChange(DateTime date)
    {
        _summaryVATParam.DriveDateFrom = date;
    }

    private void OnEndDateChange(DateTime date)
    {
        _summaryVATParam.DriveDateTo = date;
    }

    private void ExpenseTypesValueChanged(Guid id)
    {
        _summaryVATParam.ExpenseTypeID = id;
    }

    /// <summary>
    /// Hands the chosen period and expense type to a new report, which the viewer then shows.
    /// </summary>
    private void UpdateReportsPreview()
    {
        var report = new XtraReport { DisplayName = "VAT summary" };
        report.Parameters.Add(new Parameter { Name = "Start Date", Value = _summaryVATParam.DriveDateFrom.ToShortDateString() });
        report.Parameters.Add(new Parameter { Name = "End Date", Value = _summaryVATParam.DriveDateTo.ToShortDateString() });
        report.Parameters.Add(new Parameter { Name = "Expense type", Value = _expenseTypes.FirstOrDefault(e => e.Id == _summaryVATParam.ExpenseTypeID)?.Value });
        _report = report;
    }
}

using System.Drawing.Printing;
using DevExpress.Blazor.Reporting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using pdmBusinessLogicWeb.Models;
using pdmBusinessLogicWeb.Models.Report;
using DorlaBex.Models;

namespace DorlaBex.Pages.FinancePages.VAT;

public partial class VATSummary
{
}

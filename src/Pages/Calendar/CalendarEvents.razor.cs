using System.Globalization;
using DevExpress.Blazor;
using DevExpress.Blazor.Scheduler;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Graph.Models;
using Microsoft.Graph.Models.TermStore;
using Newtonsoft.Json;
using pdmBusinessLogicWeb.Models;
using Microsoft.JSInterop;
using pdmBusinessLogicWeb.Models.Mail;
using pdmBusinessLogicWeb.Models.View_Objects;
using DorlaBex.Models;
using DorlaBex.Pages.YearMonthNumberChange;
using DorlaBex.Services;
using DorlaBex.Shared.Components.Calendar;
using DXH = DevExpressHelper;

namespace DorlaBex.Pages.Calendar;

public partial class CalendarEvents
{
   
   
}

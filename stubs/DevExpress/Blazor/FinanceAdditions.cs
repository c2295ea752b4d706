// Stand-in additions for the finance pages (DevExpress is not served here): the report viewer with the
// report and its parameters. Only the members the app calls.
using System.Collections.ObjectModel;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.XtraReports.Parameters
{
    /// <summary>A report parameter: its name and value.</summary>
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>A report; the stand-in keeps only its name and parameters (it has no layout to print).</summary>
    public class XtraReport
    {
        public string DisplayName { get; set; }
        public ParameterCollection Parameters { get; } = new();
    }
}

namespace DevExpress.Blazor.Reporting
{
    /// <summary>
    /// Report viewer stand-in: it cannot render a report's layout, so it shows the report's name and the
    /// values of its parameters; nothing while it has no report.
    /// </summary>
    public class DxReportViewer : ComponentBase
    {
        [Parameter] public XtraReport Report { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Report == null)
                return;
            builder.OpenElement(0, "div");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", "dxbl-report-viewer");
            builder.OpenElement(3, "h3");
            builder.AddContent(4, Report.DisplayName);
            builder.CloseElement();
            builder.OpenElement(5, "dl");
            foreach (Parameter parameter in Report.Parameters)
            {
                builder.OpenElement(6, "dt");
                builder.AddContent(7, parameter.Name);
                builder.CloseElement();
                builder.OpenElement(8, "dd");
                builder.AddContent(9, parameter.Value?.ToString());
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

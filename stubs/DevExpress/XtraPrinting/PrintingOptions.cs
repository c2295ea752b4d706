// Stand-in for DevExpress.XtraPrinting.PrintingOptions, written from the app's caller
// (Program.cs: PrintingOptions.Pdf.RenderingEngine = XRPdfRenderingEngine.AutoSelect).
namespace DevExpress.XtraPrinting;

public static class PrintingOptions
{
    /// <summary>Process-wide PDF export options.</summary>
    public static PdfPrintingOptions Pdf { get; } = new PdfPrintingOptions();
}

public class PdfPrintingOptions
{
    public XRPdfRenderingEngine RenderingEngine { get; set; }
}

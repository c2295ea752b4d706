// Stand-in for the DevExpress XRPdfRenderingEngine enum, written from the app's caller (Program.cs).
namespace DevExpress.XtraPrinting;

public enum XRPdfRenderingEngine
{
    AutoSelect
}

// Stand-in for the DevExpress DxPdfViewer component, written from the app's callers: the browser's own PDF
// viewer shows the DocumentContent bytes (an <object> with a data: URL), with a download link as fallback.
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor.PdfViewer
{
    public class DxPdfViewer : ComponentBase
    {
        byte[] _shownContent;
        string _dataUrl;

        [Parameter] public string CssClass { get; set; }
        /// <summary>The PDF file's bytes.</summary>
        [Parameter] public byte[] DocumentContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet()
        {
            if (!ReferenceEquals(_shownContent, DocumentContent))
            {
                _shownContent = DocumentContent;
                _dataUrl = DocumentContent is { Length: > 0 } ? "data:application/pdf;base64," + Convert.ToBase64String(DocumentContent) : null;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            RootAttributes.Add(builder, 1, AdditionalAttributes, "dxbl-pdf-viewer", CssClass, "display: flex; flex-direction: column; min-height: 20rem; height: 100%;");
            if (_dataUrl == null)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "dxbl-pdf-viewer-empty");
                builder.AddContent(6, "No PDF document to show.");
                builder.CloseElement();
            }
            else
            {
                // Unlike DevExpress's DxPdfViewer, which draws the pages itself under a toolbar
                // with page navigation, zoom, print and download, this stub renders no toolbar,
                // and whether and how the pages show depends entirely on the browser's built-in
                // PDF support.
                builder.OpenElement(7, "object");
                builder.AddAttribute(8, "class", "dxbl-pdf-viewer-document");
                builder.AddAttribute(9, "type", "application/pdf");
                builder.AddAttribute(10, "data", _dataUrl);
                builder.AddAttribute(11, "style", "flex: 1 1 auto; width: 100%; min-height: 20rem; border: none;");
                builder.OpenElement(12, "a");
                builder.AddAttribute(13, "href", _dataUrl);
                builder.AddAttribute(14, "download", "document.pdf");
                builder.AddContent(15, $"Download the PDF document ({DocumentContent.Length:N0} bytes)");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}

// Stand-in for the DevExpress DxRichEdit component, written from the app's callers: it keeps the document bytes
// it is given and shows their format and size, the text of the document's paragraphs (read from the .docx) and
// the text added through its Document; the toolbar offers the document for download. Spell checking
// (CheckSpelling) does nothing here.
using System.IO.Compression;
using System.Xml.Linq;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor.RichEdit
{
    /// <summary>
    /// Shows the bytes it is given as plain, read-only paragraphs. When a new array arrives, it
    /// unzips word/document.xml and keeps the text of at most 2000 paragraphs, then renders the
    /// paragraphs from AddedParagraphs after them. It reads every document as a .docx package
    /// whatever DocumentFormat says, so other content only produces the read error text. Nothing
    /// can be typed or formatted, unlike the DevExpress DxRichEdit, which is a document editor.
    /// </summary>
    public class DxRichEdit : ComponentBase
    {
        const int MaxParagraphs = 2000;
        static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        byte[] _content;
        List<string> _paragraphs = new();
        string _readError;

        public DxRichEdit() => Document = new Document(this);

        [Parameter] public BarMode BarMode { get; set; } = BarMode.None;
        /// <summary>Checks spelling while typing (no-op in this stand-in).</summary>
        [Parameter] public bool CheckSpelling { get; set; }
        [Parameter] public string CssClass { get; set; }
        /// <summary>The document file's bytes, in DocumentFormat.</summary>
        [Parameter] public byte[] DocumentContent { get; set; }
        [Parameter] public DocumentFormat DocumentFormat { get; set; }
        [Parameter] public ViewType ViewType { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        internal Document Document { get; }
        internal List<string> AddedParagraphs { get; } = new();

        internal void Refresh() => _ = InvokeAsync(StateHasChanged);

        protected override void OnParametersSet()
        {
            if (ReferenceEquals(_content, DocumentContent))
                return;
            _content = DocumentContent;
            _paragraphs = new List<string>();
            _readError = null;
            if (_content is { Length: > 0 })
            {
                try
                {
                    _paragraphs = ReadOpenXmlParagraphs(_content);
                }
                catch (Exception e) when (e is InvalidDataException or System.Xml.XmlException or IOException)
                {
                    _readError = "The document could not be read as " + DocumentFormat + ": " + e.Message;
                }
            }
        }

        static List<string> ReadOpenXmlParagraphs(byte[] content)
        {
            using var archive = new ZipArchive(new MemoryStream(content), ZipArchiveMode.Read);
            ZipArchiveEntry entry = archive.GetEntry("word/document.xml")
                ?? throw new InvalidDataException("it has no word/document.xml part");
            using Stream stream = entry.Open();
            XDocument xml = XDocument.Load(stream);
            return xml.Descendants(W + "p")
                .Take(MaxParagraphs)
                .Select(p => string.Concat(p.Descendants().Select(e =>
                    e.Name == W + "t" ? e.Value : e.Name == W + "tab" ? "\t" : e.Name == W + "br" ? "\n" : string.Empty)))
                .ToList();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            RootAttributes.Add(builder, 1, AdditionalAttributes, "dxbl-richedit", CssClass, "display: flex; flex-direction: column;");
            builder.AddAttribute(4, "data-view-type", ViewType.ToString());

            if (BarMode == BarMode.Toolbar)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "dxbl-richedit-toolbar");
                builder.AddAttribute(7, "role", "toolbar");
                builder.AddAttribute(8, "style", "display: flex; gap: 1rem; align-items: center; padding: .25rem .5rem; border-bottom: 1px solid #ddd;");
                builder.OpenElement(9, "span");
                builder.AddContent(10, Summary());
                builder.CloseElement();
                if (_content is { Length: > 0 })
                {
                    builder.OpenElement(11, "a");
                    builder.AddAttribute(12, "href", "data:application/vnd.openxmlformats-officedocument.wordprocessingml.document;base64," + Convert.ToBase64String(_content));
                    builder.AddAttribute(13, "download", "document.docx");
                    builder.AddContent(14, "Download");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "dxbl-richedit-document");
            builder.AddAttribute(17, "spellcheck", CheckSpelling ? "true" : "false");
            builder.AddAttribute(18, "style", ViewType == ViewType.PrintLayout
                ? "flex: 1 1 auto; overflow: auto; margin: .5rem auto; padding: 2rem; max-width: 21cm; width: 100%; background: #fff; box-shadow: 0 0 4px rgba(0,0,0,.2);"
                : "flex: 1 1 auto; overflow: auto; padding: .5rem;");
            if (BarMode != BarMode.Toolbar)
            {
                builder.OpenElement(19, "p");
                builder.AddAttribute(20, "class", "dxbl-richedit-info");
                builder.AddAttribute(21, "style", "color: #666;");
                builder.AddContent(22, Summary());
                builder.CloseElement();
            }
            if (_readError != null)
            {
                builder.OpenElement(23, "p");
                builder.AddAttribute(24, "class", "dxbl-richedit-error");
                builder.AddContent(25, _readError);
                builder.CloseElement();
            }
            foreach (string paragraph in _paragraphs.Concat(AddedParagraphs))
            {
                builder.OpenElement(26, "p");
                builder.AddAttribute(27, "style", "white-space: pre-wrap; margin: 0 0 .5em;");
                builder.AddContent(28, paragraph.Length == 0 ? "\u00A0" : paragraph);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        string Summary() => _content is { Length: > 0 }
            ? $"{DocumentFormat} document, {_content.Length:N0} bytes"
            : "Empty document";
    }
}

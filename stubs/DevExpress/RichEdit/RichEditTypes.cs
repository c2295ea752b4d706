// Stand-in for the DevExpress rich text editor enums and the Document/Selection classes, written from the app's
// callers. The app names only the values below; Document offers the three members the app calls, working on
// the document kept by the DxRichEdit it belongs to; Selection is only used as a type.
namespace DevExpress.Blazor.RichEdit
{
    /// <summary>Which command bar the editor shows.</summary>
    public enum BarMode
    {
        None,
        Toolbar
    }

    /// <summary>Format of DxRichEdit.DocumentContent.</summary>
    public enum DocumentFormat
    {
        /// <summary>A Word document (.docx).</summary>
        OpenXml
    }

    /// <summary>How the editor lays out the document.</summary>
    public enum ViewType
    {
        PrintLayout
    }

    /// <summary>The document of a DxRichEdit: text added through it is appended to the editor's document.</summary>
    public class Document
    {
        readonly DxRichEdit _owner;
        int _updateLevel;

        internal Document(DxRichEdit owner) => _owner = owner;

        /// <summary>Starts a batch of changes; the editor shows them at the matching EndUpdate. (The stand-in's
        /// document is read-only for the user anyway, so lockEditing changes nothing.)</summary>
        public void BeginUpdate(bool lockEditing)
        {
            _updateLevel++;
        }

        public void EndUpdate()
        {
            if (_updateLevel == 0)
                return;
            if (--_updateLevel == 0)
                _owner.Refresh();
        }

        /// <summary>Appends a paragraph with the text to the document.</summary>
        public Task AddTextAsync(string text)
        {
            _owner.AddedParagraphs.Add(text ?? string.Empty);
            if (_updateLevel == 0)
                _owner.Refresh();
            return Task.CompletedTask;
        }
    }

    /// <summary>A selection in the editor's document (the app reads no member).</summary>
    public class Selection
    {
        internal Selection() { }
    }
}

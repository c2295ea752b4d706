/*
 * Keeps a reference to the component's DevExpress rich text editor instance next to a public
 * CheckText entry point.
 */
using DevExpress.Blazor.RichEdit;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components;

public partial class SpellCheckRichTextEditor
{
    private DxRichEdit richEditRef { get; set; }

    public void CheckText()
    {
    }
}

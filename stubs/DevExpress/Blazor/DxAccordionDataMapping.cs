// Stand-in for the DevExpress DxAccordionDataMapping component, written from the app's callers: tells a
// data-bound DxAccordion which members of its data items hold the item Text and the Children collection,
// and the CssClass of those items. With Level set it applies from that nesting level (0 = root) down to the
// next level that has a mapping of its own; without Level, to the levels no other mapping covers.
// Renders nothing itself.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxAccordionDataMapping : ComponentBase, IDisposable
{
    private (string, string, int?, string) _last;

    [CascadingParameter] private DxAccordion Owner { get; set; }

    [Parameter] public string Children { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public int? Level { get; set; }
    [Parameter] public string Text { get; set; }

    protected override void OnInitialized()
    {
        _last = (Children, CssClass, Level, Text);
        Owner?.Register(this);
    }

    protected override void OnParametersSet()
    {
        if (_last == (Children, CssClass, Level, Text)) return;
        _last = (Children, CssClass, Level, Text);
        Owner?.Changed();
    }

    public void Dispose() => Owner?.Unregister(this);
}

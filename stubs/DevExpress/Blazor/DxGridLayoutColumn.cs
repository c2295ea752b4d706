// Stand-in for the DevExpress DxGridLayoutColumn component, written from the app's callers: a column of
// the enclosing DxGridLayout with its Width (CSS size; without one the column shares the free space).
// Renders nothing itself.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxGridLayoutColumn : ComponentBase, IDisposable
{
    private string _last;

    [CascadingParameter] private DxGridLayout Owner { get; set; }

    [Parameter] public string Width { get; set; }

    protected override void OnInitialized()
    {
        _last = Width;
        Owner?.Register(this);
    }

    protected override void OnParametersSet()
    {
        Owner?.Report(this);
        if (_last == Width) return;
        _last = Width;
        Owner?.Changed();
    }

    public void Dispose() => Owner?.Unregister(this);
}

// Stand-in for the DevExpress DxGridLayoutRow component, written from the app's callers: a row of the
// enclosing DxGridLayout with its Height (CSS size, "auto" by default) and the Areas named in its cells
// (one name per column). Renders nothing itself.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxGridLayoutRow : ComponentBase, IDisposable
{
    private (string, string) _last;

    [CascadingParameter] private DxGridLayout Owner { get; set; }

    [Parameter] public string Areas { get; set; }
    [Parameter] public string Height { get; set; }

    protected override void OnInitialized()
    {
        _last = (Areas, Height);
        Owner?.Register(this);
    }

    protected override void OnParametersSet()
    {
        Owner?.Report(this);
        if (_last == (Areas, Height)) return;
        _last = (Areas, Height);
        Owner?.Changed();
    }

    public void Dispose() => Owner?.Unregister(this);
}

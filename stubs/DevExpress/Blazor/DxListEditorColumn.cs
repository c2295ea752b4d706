// Stand-in for the DevExpress DxListEditorColumn component (a column of a multi-column DxComboBox list),
// written from the app's callers. It renders nothing itself; it registers with the enclosing combo box,
// which shows one cell per column (Caption in the list header, the item's FieldName value in each row).
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxListEditorColumn : ComponentBase, IDisposable
{
    [CascadingParameter] internal ListEditorColumns Owner { get; set; }

    [Parameter] public string Caption { get; set; }
    [Parameter] public string FieldName { get; set; }
    [Parameter] public string Width { get; set; }

    protected override void OnInitialized() => Owner?.Add(this);

    protected override void OnParametersSet() => Owner?.Changed();

    public void Dispose() => Owner?.Remove(this);
}

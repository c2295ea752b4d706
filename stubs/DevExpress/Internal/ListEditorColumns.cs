// Stand-in plumbing: the column list a DxComboBox cascades to its DxListEditorColumn children.
// Written for the stand-in; not DevExpress code.
namespace DevExpress.Blazor.Internal;

internal sealed class ListEditorColumns
{
    private readonly List<DxListEditorColumn> _columns = new();
    private readonly Action _changed;

    public ListEditorColumns(Action changed) => _changed = changed;

    public IReadOnlyList<DxListEditorColumn> Items => _columns;

    public void Add(DxListEditorColumn column)
    {
        if (!_columns.Contains(column)) _columns.Add(column);
        _changed();
    }

    public void Remove(DxListEditorColumn column)
    {
        if (_columns.Remove(column)) _changed();
    }

    public void Changed() => _changed();
}

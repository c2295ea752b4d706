// Stand-in plumbing: keeps the child components of a container (tab pages of DxTabs and
// DxFormLayoutTabPages, rows and columns of DxGridLayout) in markup order. Blazor sets the parameters of
// the children of a render batch in markup order, so during a container's render pass each child reports
// itself, and a child created during the pass is placed after the last child reported before it (a tab
// inserted between others lands in its place). When every child reported, the reported order is taken.
// This holds for children at the same component depth below the container (all direct, or all wrapped in
// one kind of component, as the app writes them); Blazor sets parameters level by level, so a direct child
// mixed with wrapped ones may be ordered before them.
// Written for the stand-in; not DevExpress code.
namespace DevExpress.Blazor.Internal;

internal sealed class OrderedChildren<T> where T : class
{
    private List<T> _items = new();
    private readonly List<T> _seen = new();
    private bool _passActive;
    private bool _removedDuringPass;

    public IReadOnlyList<T> Items => _items;

    public int IndexOf(T item) => _items.IndexOf(item);

    /// <summary>True between the container's render and its OnAfterRender.</summary>
    public bool PassActive => _passActive;

    public void Register(T item)
    {
        if (_items.Contains(item)) return;
        if (_passActive)
        {
            var after = _seen.Count == 0 ? -1 : _items.IndexOf(_seen[^1]);
            _items.Insert(after + 1, item);
        }
        else
            _items.Add(item);
    }

    public void Unregister(T item)
    {
        _seen.Remove(item);
        if (_items.Remove(item) && _passActive) _removedDuringPass = true;
    }

    /// <summary>Call at the start of the container's render; the pass lasts until <see cref="EndPass"/>.</summary>
    public void BeginPass()
    {
        if (_passActive) return;
        _seen.Clear();
        _passActive = true;
    }

    /// <summary>Call from the child's OnParametersSet.</summary>
    public void Report(T item)
    {
        if (_passActive && !_seen.Contains(item)) _seen.Add(item);
    }

    /// <summary>Call from the container's OnAfterRender; returns true when the order or the set of children changed and the container must render again.</summary>
    public bool EndPass()
    {
        _passActive = false;
        var changed = _removedDuringPass;
        _removedDuringPass = false;
        if (_seen.Count != _items.Count || !_items.All(_seen.Contains) || _seen.SequenceEqual(_items)) return changed;
        _items = _seen.ToList();
        return true;
    }
}

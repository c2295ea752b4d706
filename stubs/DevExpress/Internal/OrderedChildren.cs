// Stand-in plumbing: keeps the child components of a container (tab pages of DxTabs and
// DxFormLayoutTabPages) in markup order. Children register when created; in each render pass of the
// container the children report themselves as their parameters are set, which Blazor does in markup
// order, and the order is corrected after the pass (a tab inserted between others lands in its place).
// Written for the stand-in; not DevExpress code.
namespace DevExpress.Blazor.Internal;

internal sealed class OrderedChildren<T> where T : class
{
    private List<T> _items = new();
    private readonly List<T> _seen = new();

    public IReadOnlyList<T> Items => _items;

    public int IndexOf(T item) => _items.IndexOf(item);

    public void Register(T item)
    {
        if (!_items.Contains(item)) _items.Add(item);
    }

    public bool Unregister(T item)
    {
        _seen.Remove(item);
        return _items.Remove(item);
    }

    /// <summary>Call at the start of the container's render.</summary>
    public void BeginPass() => _seen.Clear();

    /// <summary>Call from the child's OnParametersSet.</summary>
    public void Report(T item)
    {
        if (!_seen.Contains(item)) _seen.Add(item);
    }

    /// <summary>Call after the container rendered; returns true when the order changed.</summary>
    public bool EndPass()
    {
        if (_seen.Count == 0) return false;
        var order = _seen.Where(_items.Contains).ToList();
        // Children that did not report keep their place after the child that preceded them before.
        for (var index = 0; index < _items.Count; index++)
        {
            var item = _items[index];
            if (order.Contains(item)) continue;
            var before = index == 0 ? -1 : order.IndexOf(_items[index - 1]);
            order.Insert(before + 1, item);
        }
        var changed = !order.SequenceEqual(_items);
        _items = order;
        return changed;
    }
}

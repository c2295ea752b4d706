// Stand-in for the DevExpress DxTreeList component, written from the app's callers: an HTML table of flat Data
// made hierarchical by KeyFieldName/ParentKeyFieldName, through its DxTreeListDataColumn columns, with
// expand/collapse in the first column, header-click sorting among siblings, paging unless ShowAllRows, and
// RowClick carrying the row's visible index (ITreeList.GetRowValue/GetDataItem read that row).
// The app declares no selection column, so SelectionMode and SelectAllCheckboxMode show nothing here either.
using System.Collections;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor
{
    /// <summary>
    /// Cascades itself to the Columns content so each DxTreeListDataColumn can register, then hands
    /// rendering to TreeListView. BuildRows indexes items by key (first item wins on a duplicate
    /// key), hangs each item under the item its parent key names, and makes roots of items whose
    /// parent key is null, unknown or their own. AddRows then walks the roots depth first, orders
    /// each sibling list by SortColumn, and descends only into items held in Expanded. The path set
    /// skips an item already on the current branch, so cyclic parent keys end the walk. GetDataItem
    /// builds VisibleRows on first use and reuses it until BuildRows runs again.
    /// </summary>
    public class DxTreeList : ComponentBase, ITreeList
    {
        internal const int RowsPerPage = 10;

        [Parameter] public RenderFragment Columns { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public IEnumerable Data { get; set; }
        /// <summary>Template for the cells of columns that have no CellDisplayTemplate of their own.</summary>
        [Parameter] public RenderFragment<TreeListDataColumnCellDisplayTemplateContext> DataColumnCellDisplayTemplate { get; set; }
        [Parameter] public string KeyFieldName { get; set; }
        [Parameter] public string ParentKeyFieldName { get; set; }
        [Parameter] public EventCallback<TreeListRowClickEventArgs> RowClick { get; set; }
        [Parameter] public TreeListSelectAllCheckboxMode SelectAllCheckboxMode { get; set; }
        [Parameter] public TreeListSelectionMode SelectionMode { get; set; }
        /// <summary>Shows all rows instead of pages.</summary>
        [Parameter] public bool ShowAllRows { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        internal readonly List<DxTreeListDataColumn> DataColumns = new();
        internal readonly HashSet<object> Expanded = new(ReferenceEqualityComparer.Instance);
        internal DxTreeListDataColumn SortColumn;
        internal bool SortDescending;
        internal int PageIndex;

        /// <summary>Rows as last shown (expanded nodes only); a row's position is its visible index.</summary>
        internal List<TreeListRow> VisibleRows { get; private set; }

        public object GetRowValue(int visibleIndex, string fieldName) => ValueReader.Get(GetDataItem(visibleIndex), fieldName);

        public object GetDataItem(int visibleIndex)
        {
            VisibleRows ??= BuildRows();
            return visibleIndex >= 0 && visibleIndex < VisibleRows.Count ? VisibleRows[visibleIndex].DataItem : null;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<DxTreeList>>(0);
            builder.AddComponentParameter(1, "Value", this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", Columns);
            builder.CloseComponent();
            builder.OpenComponent<TreeListView>(4);
            builder.AddComponentParameter(5, nameof(TreeListView.TreeList), this);
            builder.CloseComponent();
        }

        internal void AddColumn(DxTreeListDataColumn column) => DataColumns.Add(column);

        internal void RemoveColumn(DxTreeListDataColumn column)
        {
            DataColumns.Remove(column);
            if (SortColumn == column)
                SortColumn = null;
        }

        /// <summary>Builds the tree from the key fields and flattens the expanded part of it into rows.</summary>
        internal List<TreeListRow> BuildRows()
        {
            List<object> items = ValueReader.ToList(Data);
            var children = new Dictionary<object, List<object>>(ReferenceEqualityComparer.Instance);
            var roots = new List<object>();
            var byKey = new Dictionary<object, object>(ValueReader.KeyComparer.Instance);
            if (!string.IsNullOrEmpty(KeyFieldName))
                foreach (object item in items)
                {
                    object key = ValueReader.Get(item, KeyFieldName);
                    if (key != null)
                        byKey.TryAdd(key, item);
                }
            foreach (object item in items)
            {
                object parentKey = string.IsNullOrEmpty(ParentKeyFieldName) ? null : ValueReader.Get(item, ParentKeyFieldName);
                if (parentKey != null && byKey.TryGetValue(parentKey, out object parent) && !ReferenceEquals(parent, item))
                {
                    if (!children.TryGetValue(parent, out List<object> list))
                        children[parent] = list = new List<object>();
                    list.Add(item);
                }
                else
                    roots.Add(item);
            }
            var rows = new List<TreeListRow>();
            AddRows(rows, roots, children, 0, new HashSet<object>(ReferenceEqualityComparer.Instance));
            VisibleRows = rows;
            return rows;
        }

        void AddRows(List<TreeListRow> rows, List<object> items, Dictionary<object, List<object>> children, int level, HashSet<object> path)
        {
            IEnumerable<object> ordered = items;
            if (SortColumn != null)
            {
                Comparer<object> comparer = Comparer<object>.Create(ValueReader.Compare);
                Func<object, object> key = i => ValueReader.Get(i, SortColumn.FieldName);
                ordered = SortDescending ? items.OrderByDescending(key, comparer) : items.OrderBy(key, comparer);
            }
            foreach (object item in ordered)
            {
                if (!path.Add(item))
                    continue;
                bool hasChildren = children.TryGetValue(item, out List<object> childItems);
                rows.Add(new TreeListRow { DataItem = item, Level = level, HasChildren = hasChildren });
                if (hasChildren && Expanded.Contains(item))
                    AddRows(rows, childItems, children, level + 1, path);
                path.Remove(item);
            }
        }
    }

    internal sealed class TreeListRow
    {
        public object DataItem;
        public int Level;
        public bool HasChildren;
    }
}

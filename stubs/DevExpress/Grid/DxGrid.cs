// Stand-in for the DevExpress DxGrid component, written from the app's callers: an HTML table of its Data
// (items of any type, fields read by name) through its DxGridDataColumn columns, sorted, grouped from the group
// panel, filtered from the column filter menus and SearchText, paged (or all rows with virtual scrolling), with
// row click, focused row, selection and a footer with the DxGridSummaryItem totals.
using System.Collections;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor
{
    public class DxGrid : ComponentBase, IGrid
    {
        // The last SelectedDataItem the parent passed: the selection follows the parameter only when it changes.
        object _selectedDataItemSet;
        bool _selectedDataItemKnown;

        [Parameter] public bool AllowSelectRowByClick { get; set; }
        [Parameter] public RenderFragment Columns { get; set; }
        [Parameter] public string CssClass { get; set; }
        /// <summary>The rows: any enumerable (a List of the app's classes).</summary>
        [Parameter] public IEnumerable Data { get; set; }
        [Parameter] public RenderFragment<GridEmptyDataAreaTemplateContext> EmptyDataAreaTemplate { get; set; }
        [Parameter] public GridFilterMenuButtonDisplayMode FilterMenuButtonDisplayMode { get; set; }
        /// <summary>Raised when the focused row changes (only with FocusedRowEnabled).</summary>
        [Parameter] public EventCallback<GridFocusedRowChangedEventArgs> FocusedRowChanged { get; set; }
        /// <summary>Keeps a focused row: the first row at first, then the clicked one.</summary>
        [Parameter] public bool FocusedRowEnabled { get; set; }
        [Parameter] public GridFooterDisplayMode FooterDisplayMode { get; set; }
        [Parameter] public int PageSize { get; set; } = 10;
        [Parameter] public EventCallback<GridRowClickEventArgs> RowClick { get; set; }
        /// <summary>Shows only rows whose text in a visible column contains this text (case-insensitive).</summary>
        [Parameter] public string SearchText { get; set; }
        [Parameter] public GridSelectAllCheckboxMode SelectAllCheckboxMode { get; set; }
        [Parameter] public object SelectedDataItem { get; set; }
        [Parameter] public EventCallback<object> SelectedDataItemChanged { get; set; }
        [Parameter] public GridSelectionMode SelectionMode { get; set; } = GridSelectionMode.Multiple;
        /// <summary>Shows the group panel, where the user groups rows by columns.</summary>
        [Parameter] public bool ShowGroupPanel { get; set; }
        /// <summary>Shows placeholder rows while Data is not there yet (null).</summary>
        [Parameter] public bool? SkeletonRowsEnabled { get; set; }
        [Parameter] public RenderFragment TotalSummary { get; set; }
        /// <summary>Shows all rows in a scrolling area instead of pages.</summary>
        [Parameter] public bool VirtualScrollingEnabled { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        // ---- state shared with the renderer (GridView) ----
        internal readonly List<DxGridDataColumn> DataColumns = new();
        internal readonly List<DxGridSummaryItem> SummaryItems = new();
        internal readonly List<DxGridDataColumn> GroupColumns = new();
        internal readonly HashSet<string> CollapsedGroups = new();
        internal readonly HashSet<object> Selected = new(ReferenceEqualityComparer.Instance);
        internal object FocusedItem;
        internal bool FocusedItemKnown;
        internal int PageIndex;
        internal bool ColumnChooserVisible;
        internal DxGridDataColumn FilterMenuColumn;

        /// <summary>Rows as last shown: group rows and data rows; a row's position is its visible index.</summary>
        internal List<GridRow> VisibleRows { get; private set; }
        /// <summary>Data items left after filtering and search (what the summaries count).</summary>
        internal List<object> FilteredItems { get; private set; } = new();

        public DxGrid()
        {
        }

        protected override void OnParametersSet()
        {
            if (!_selectedDataItemKnown || !Equals(_selectedDataItemSet, SelectedDataItem))
            {
                _selectedDataItemKnown = true;
                _selectedDataItemSet = SelectedDataItem;
                Selected.Clear();
                if (SelectedDataItem != null)
                    Selected.Add(SelectedDataItem);
            }
            if (PageSize < 1)
                PageSize = 10;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The columns and summary items register themselves first; the view renders after them.
            builder.OpenComponent<CascadingValue<DxGrid>>(0);
            builder.AddComponentParameter(1, "Value", this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b =>
            {
                b.AddContent(0, Columns);
                b.AddContent(1, TotalSummary);
            }));
            builder.CloseComponent();
            builder.OpenComponent<GridView>(4);
            builder.AddComponentParameter(5, nameof(GridView.Grid), this);
            builder.CloseComponent();
        }

        // ---- the IGrid members and methods the app calls ----

        public object GetRowValue(int visibleIndex, string fieldName)
        {
            GridRow row = RowAt(visibleIndex);
            if (row == null)
                return null;
            if (row.IsGroup)
                return row.GroupColumn.FieldName == fieldName ? row.GroupValue : null;
            return ValueReader.Get(row.DataItem, fieldName);
        }

        public object GetDataItem(int visibleIndex)
        {
            GridRow row = RowAt(visibleIndex);
            return row is { IsGroup: false } ? row.DataItem : null;
        }

        public void SelectRow(int visibleIndex, bool selected)
        {
            GridRow row = RowAt(visibleIndex);
            if (row == null || row.IsGroup)
                return;
            bool changed = selected
                ? SelectionMode == GridSelectionMode.Single ? ReplaceSelection(row.DataItem) : Selected.Add(row.DataItem)
                : Selected.Remove(row.DataItem);
            if (changed)
                _ = InvokeAsync(async () =>
                {
                    await RaiseSelectionChangedAsync();
                    StateHasChanged();
                });
        }

        /// <summary>Opens the column chooser: a list of the columns with check boxes that show or hide them.</summary>
        public void ShowColumnChooser()
        {
            ColumnChooserVisible = true;
            _ = InvokeAsync(StateHasChanged);
        }

        // ---- used by the columns, summary items and the view ----

        internal void AddColumn(DxGridDataColumn column) => DataColumns.Add(column);

        internal void RemoveColumn(DxGridDataColumn column)
        {
            DataColumns.Remove(column);
            GroupColumns.Remove(column);
            if (FilterMenuColumn == column)
                FilterMenuColumn = null;
        }

        internal void AddSummaryItem(DxGridSummaryItem item) => SummaryItems.Add(item);
        internal void RemoveSummaryItem(DxGridSummaryItem item) => SummaryItems.Remove(item);
        internal void Refresh() => StateHasChanged();

        /// <summary>Filters the criteria's column to its values; null clears the filter of every column.</summary>
        public void SetFilterCriteria(DevExpress.Data.Filtering.InOperator criteria)
        {
            foreach (DxGridDataColumn column in DataColumns.Where(c => criteria == null || c.FieldName == criteria.PropertyName))
                column.FilterValues = criteria?.Values.Select(v => ValueReader.Format(v, null)).ToHashSet();
            Refresh();
        }

        internal GridRow RowAt(int visibleIndex)
        {
            VisibleRows ??= BuildRows();
            return visibleIndex >= 0 && visibleIndex < VisibleRows.Count ? VisibleRows[visibleIndex] : null;
        }

        internal bool ReplaceSelection(object item)
        {
            if (Selected.Count == 1 && Selected.Contains(item))
                return false;
            Selected.Clear();
            Selected.Add(item);
            return true;
        }

        internal async Task RaiseSelectionChangedAsync()
        {
            object first = VisibleRows?.FirstOrDefault(r => !r.IsGroup && Selected.Contains(r.DataItem))?.DataItem ?? Selected.FirstOrDefault();
            await SelectedDataItemChanged.InvokeAsync(first);
        }

        internal async Task SetFocusedItemAsync(object item)
        {
            if (FocusedItemKnown && ReferenceEquals(FocusedItem, item))
                return;
            FocusedItem = item;
            FocusedItemKnown = true;
            await FocusedRowChanged.InvokeAsync(new GridFocusedRowChangedEventArgs(item));
        }

        internal string CellText(object item, DxGridDataColumn column) =>
            ValueReader.Format(ValueReader.Get(item, column.FieldName), column.DisplayFormat);

        internal IEnumerable<DxGridDataColumn> SortColumns() => DataColumns
            .Where(c => c.CurrentSortOrder != GridColumnSortOrder.None && !string.IsNullOrWhiteSpace(c.FieldName))
            .Select((c, position) => (c, position))
            .OrderBy(x => x.c.CurrentSortIndex < 0 ? int.MaxValue : x.c.CurrentSortIndex)
            .ThenBy(x => x.position)
            .Select(x => x.c);

        /// <summary>Filters, sorts and groups the data into the rows the table shows.</summary>
        internal List<GridRow> BuildRows()
        {
            IEnumerable<object> items = ValueReader.ToList(Data);

            foreach (DxGridDataColumn column in DataColumns.Where(c => c.FilterValues != null).ToList())
                items = items.Where(i => column.FilterValues.Contains(CellText(i, column)));

            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                string search = SearchText.Trim();
                var searchColumns = DataColumns.Where(c => c.Shown && !string.IsNullOrWhiteSpace(c.FieldName)).ToList();
                items = items.Where(i => searchColumns.Any(c => CellText(i, c).Contains(search, StringComparison.CurrentCultureIgnoreCase)));
            }

            IOrderedEnumerable<object> ordered = null;
            var orderColumns = GroupColumns.Concat(SortColumns().Where(c => !GroupColumns.Contains(c))).ToList();
            foreach (DxGridDataColumn column in orderColumns)
            {
                bool descending = column.CurrentSortOrder == GridColumnSortOrder.Descending;
                Comparer<object> comparer = Comparer<object>.Create(ValueReader.Compare);
                Func<object, object> key = i => ValueReader.Get(i, column.FieldName);
                ordered = ordered == null
                    ? descending ? items.OrderByDescending(key, comparer) : items.OrderBy(key, comparer)
                    : descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer);
            }
            List<object> list = (ordered ?? items).ToList();
            FilteredItems = list;

            var rows = new List<GridRow>();
            AddRows(rows, list, 0, string.Empty);
            VisibleRows = rows;
            return rows;
        }

        void AddRows(List<GridRow> rows, List<object> items, int level, string parentKey)
        {
            if (level >= GroupColumns.Count)
            {
                rows.AddRange(items.Select(i => new GridRow { DataItem = i, Level = level }));
                return;
            }
            DxGridDataColumn column = GroupColumns[level];
            foreach (var group in items.GroupBy(i => ValueReader.Get(i, column.FieldName), ValueReader.KeyComparer.Instance))
            {
                var groupItems = group.ToList();
                string key = parentKey + "\u001f" + column.FieldName + "=" + CellText(groupItems[0], column);
                var row = new GridRow
                {
                    IsGroup = true,
                    GroupColumn = column,
                    GroupValue = group.Key,
                    GroupText = CellText(groupItems[0], column),
                    GroupKey = key,
                    Level = level,
                    Count = groupItems.Count
                };
                rows.Add(row);
                if (!CollapsedGroups.Contains(key))
                    AddRows(rows, groupItems, level + 1, key);
            }
        }
    }

    /// <summary>One row of the grid's table: a group row or a data row.</summary>
    internal sealed class GridRow
    {
        public bool IsGroup;
        public object DataItem;
        public int Level;
        public DxGridDataColumn GroupColumn;
        public object GroupValue;
        public string GroupText;
        public string GroupKey;
        public int Count;
    }
}

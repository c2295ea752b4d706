// Stand-in for the DevExpress grid event arguments and template contexts, written from the app's callers:
// only the members the app reads.
using DevExpress.StandIn;

namespace DevExpress.Blazor
{
    /// <summary>Raised by DxGrid.RowClick for a data row.</summary>
    public class GridRowClickEventArgs : EventArgs
    {
        internal GridRowClickEventArgs(IGrid grid, int visibleIndex)
        {
            Grid = grid;
            VisibleIndex = visibleIndex;
        }

        public IGrid Grid { get; }
        public int VisibleIndex { get; }
    }

    /// <summary>Raised by DxGrid.FocusedRowChanged; DataItem is null when no row is focused.</summary>
    public class GridFocusedRowChangedEventArgs : EventArgs
    {
        internal GridFocusedRowChangedEventArgs(object dataItem) => DataItem = dataItem;

        public object DataItem { get; }
    }

    /// <summary>Arguments for computing an unbound column's value from the other fields of its row.</summary>
    public class GridUnboundColumnDataEventArgs : EventArgs
    {
        readonly object _dataItem;

        internal GridUnboundColumnDataEventArgs(object dataItem, string fieldName)
        {
            _dataItem = dataItem;
            FieldName = fieldName;
        }

        public string FieldName { get; }
        public object Value { get; set; }

        public object GetRowValue(string fieldName) => ValueReader.Get(_dataItem, fieldName);
    }

    /// <summary>Context of DxGridDataColumn.CellDisplayTemplate.</summary>
    public class GridDataColumnCellDisplayTemplateContext
    {
        internal GridDataColumnCellDisplayTemplateContext(object dataItem, object value, string displayText)
        {
            DataItem = dataItem;
            Value = value;
            DisplayText = displayText;
        }

        public object DataItem { get; }
        public object Value { get; }
        public string DisplayText { get; }
    }

    /// <summary>Context of DxGrid.EmptyDataAreaTemplate (the app reads nothing from it).</summary>
    public class GridEmptyDataAreaTemplateContext
    {
        internal GridEmptyDataAreaTemplateContext() { }
    }
}

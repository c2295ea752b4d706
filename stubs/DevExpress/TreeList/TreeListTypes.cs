// Stand-in for the DevExpress tree list enums, interfaces, event arguments and template context, written from
// the app's callers: only the members the app reads.
using DevExpress.StandIn;

namespace DevExpress.Blazor
{
    /// <summary>How many rows can be selected.</summary>
    public enum TreeListSelectionMode
    {
        Multiple,
        Single
    }

    /// <summary>What the select-all check box of a selection column selects.</summary>
    public enum TreeListSelectAllCheckboxMode
    {
        Page,
        AllPages
    }

    /// <summary>The tree list as the app sees it in TreeListRowClickEventArgs.</summary>
    public interface ITreeList
    {
        /// <summary>The value of a field in the row at a visible index (null for an index out of range).</summary>
        object GetRowValue(int visibleIndex, string fieldName);

        /// <summary>The data item shown in the row at a visible index (null for an index out of range).</summary>
        object GetDataItem(int visibleIndex);
    }

    /// <summary>A data column as the app sees it in a cell template context.</summary>
    public interface ITreeListDataColumn
    {
        string FieldName { get; }
    }

    /// <summary>Raised by DxTreeList.RowClick.</summary>
    public class TreeListRowClickEventArgs : EventArgs
    {
        internal TreeListRowClickEventArgs(ITreeList treeList, int visibleIndex)
        {
            TreeList = treeList;
            VisibleIndex = visibleIndex;
        }

        public ITreeList TreeList { get; }
        public int VisibleIndex { get; }
    }

    /// <summary>Context of the tree list's cell display templates.</summary>
    public class TreeListDataColumnCellDisplayTemplateContext
    {
        internal TreeListDataColumnCellDisplayTemplateContext(ITreeListDataColumn dataColumn, object dataItem, string displayText)
        {
            DataColumn = dataColumn;
            DataItem = dataItem;
            DisplayText = displayText;
        }

        public ITreeListDataColumn DataColumn { get; }
        public object DataItem { get; }
        public string DisplayText { get; }
    }
}

// Stand-in for the DevExpress IGrid interface, written from the app's callers: references of type IGrid are
// assigned a DxGrid, and GridRowClickEventArgs.Grid is read through it. Only the members the app calls.
namespace DevExpress.Blazor
{
    public interface IGrid
    {
        /// <summary>The value of a field in the row at a visible index (null for a group row or an index out of range).</summary>
        object GetRowValue(int visibleIndex, string fieldName);

        /// <summary>The data item shown in the row at a visible index (null for a group row or an index out of range).</summary>
        object GetDataItem(int visibleIndex);

        /// <summary>Selects or deselects the row at a visible index.</summary>
        void SelectRow(int visibleIndex, bool selected);

        /// <summary>Filters the rows: an In criteria keeps the rows whose field shows one of its values.</summary>
        void SetFilterCriteria(DevExpress.Data.Filtering.InOperator criteria);
    }
}

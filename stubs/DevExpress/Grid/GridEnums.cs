// Stand-in for the DevExpress grid enums, written from the app's callers (inventory 1.2.3): only the values the
// code names, plus the "nothing set" value each parameter needs as its default.
namespace DevExpress.Blazor
{
    /// <summary>Sort direction of a grid column (DxGridDataColumn.SortOrder).</summary>
    public enum GridColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>When column headers show the filter menu button.</summary>
    public enum GridFilterMenuButtonDisplayMode
    {
        /// <summary>Shown only on columns that are filtered.</summary>
        Auto,
        Always,
        Never
    }

    /// <summary>When the grid shows its footer (the total summary row).</summary>
    public enum GridFooterDisplayMode
    {
        /// <summary>Shown when the grid has total summary items.</summary>
        Auto,
        Always,
        Never
    }

    /// <summary>What the select-all check box of a selection column selects.</summary>
    public enum GridSelectAllCheckboxMode
    {
        Page,
        AllPages
    }

    /// <summary>How many rows can be selected.</summary>
    public enum GridSelectionMode
    {
        Multiple,
        Single
    }

    /// <summary>What a summary item computes over the rows.</summary>
    public enum GridSummaryItemType
    {
        None,
        Sum,
        Min,
        Max,
        Count,
        Avg
    }
}

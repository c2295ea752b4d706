// Stand-in for the DevExpress DxGridDataColumn component, written from the app's callers: it renders nothing
// itself; it registers with the DxGrid around it, which shows its field in a table column.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxGridDataColumn : ComponentBase, IDisposable
    {
        GridColumnSortOrder? _sortOrderSet;
        int? _sortIndexSet;
        bool? _visibleSet;

        [CascadingParameter] DxGrid OwnerGrid { get; set; }

        /// <summary>Whether a header click sorts by this column (null: yes).</summary>
        [Parameter] public bool? AllowSort { get; set; }
        /// <summary>Header text; the field name when not set.</summary>
        [Parameter] public string Caption { get; set; }
        [Parameter] public RenderFragment<GridDataColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
        /// <summary>Format of the cell text: a format string ("dd.MM.yyyy") or a composite one ("{0:N2} €").</summary>
        [Parameter] public string DisplayFormat { get; set; }
        /// <summary>Field of the data item shown in the column; "A.B" reads a nested member.</summary>
        [Parameter] public string FieldName { get; set; }
        /// <summary>Minimal width in pixels.</summary>
        [Parameter] public int MinWidth { get; set; }
        [Parameter] public bool ShowInColumnChooser { get; set; } = true;
        /// <summary>Position among the sorted columns (lower sorts first); -1 sorts after the numbered ones in column order.</summary>
        [Parameter] public int SortIndex { get; set; } = -1;
        [Parameter] public GridColumnSortOrder SortOrder { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        /// <summary>CSS width ("7.5rem", "100%").</summary>
        [Parameter] public string Width { get; set; }

        // State the user changes in the grid (header clicks, column chooser, filter menu); reset when the
        // matching parameter changes.
        internal GridColumnSortOrder CurrentSortOrder { get; set; }
        internal int CurrentSortIndex { get; set; } = -1;
        internal bool Shown { get; set; } = true;
        internal HashSet<string> FilterValues { get; set; }

        internal string HeaderText => Caption ?? FieldName ?? string.Empty;
        internal bool Sortable => AllowSort != false && !string.IsNullOrWhiteSpace(FieldName);

        protected override void OnInitialized()
        {
            if (OwnerGrid == null)
                throw new InvalidOperationException($"{nameof(DxGridDataColumn)} must be placed in the Columns of a {nameof(DxGrid)}.");
            OwnerGrid.AddColumn(this);
        }

        protected override void OnParametersSet()
        {
            if (_sortOrderSet != SortOrder || _sortIndexSet != SortIndex)
            {
                _sortOrderSet = SortOrder;
                _sortIndexSet = SortIndex;
                CurrentSortOrder = SortOrder;
                CurrentSortIndex = SortIndex;
            }
            if (_visibleSet != Visible)
            {
                _visibleSet = Visible;
                Shown = Visible;
            }
        }

        protected override bool ShouldRender() => false;

        public void Dispose() => OwnerGrid?.RemoveColumn(this);
    }
}

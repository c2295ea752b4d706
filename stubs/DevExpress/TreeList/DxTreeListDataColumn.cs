// Stand-in for the DevExpress DxTreeListDataColumn component, written from the app's callers: it renders nothing
// itself; it registers with the DxTreeList around it, which shows its field in a table column.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxTreeListDataColumn : ComponentBase, ITreeListDataColumn, IDisposable
    {
        [CascadingParameter] DxTreeList OwnerTreeList { get; set; }

        [Parameter] public bool AllowSort { get; set; } = true;
        [Parameter] public string Caption { get; set; }
        [Parameter] public RenderFragment<TreeListDataColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
        [Parameter] public string FieldName { get; set; }
        [Parameter] public bool ShowInColumnChooser { get; set; } = true;
        [Parameter] public string Width { get; set; }

        internal string HeaderText => Caption ?? FieldName ?? string.Empty;
        internal bool Sortable => AllowSort && !string.IsNullOrWhiteSpace(FieldName);

        protected override void OnInitialized()
        {
            if (OwnerTreeList == null)
                throw new InvalidOperationException($"{nameof(DxTreeListDataColumn)} must be placed in the Columns of a {nameof(DxTreeList)}.");
            OwnerTreeList.AddColumn(this);
        }

        protected override bool ShouldRender() => false;

        public void Dispose() => OwnerTreeList?.RemoveColumn(this);
    }
}

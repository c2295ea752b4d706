// Stand-in renderer of the DevExpress DxTreeList, written from the app's callers: builds the HTML table after the
// columns have registered (internal; the app only uses DxTreeList).
using System.Globalization;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    /// <summary>
    /// Renders a DxTreeList as one HTML table from the rows that BuildRows returns. Each header is
    /// clickable to sort when its column is sortable, and clicking the sorted column again flips
    /// the direction. Rows are shown one page at a time unless ShowAllRows is set, and PageIndex is
    /// clamped into range on every render. The first cell of each row is indented by the row's
    /// level and holds an expand button. That button's click is stopped from propagating, so
    /// toggling a row does not also raise RowClick.
    /// </summary>
    internal sealed class TreeListView : ComponentBase
    {
        [Parameter] public DxTreeList TreeList { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            DxTreeList t = TreeList;
            List<TreeListRow> rows = t.BuildRows();
            var columns = t.DataColumns.ToList();
            int pageCount = t.ShowAllRows ? 1 : Math.Max(1, (rows.Count + DxTreeList.RowsPerPage - 1) / DxTreeList.RowsPerPage);
            t.PageIndex = Math.Clamp(t.PageIndex, 0, pageCount - 1);
            int first = t.ShowAllRows ? 0 : t.PageIndex * DxTreeList.RowsPerPage;
            int last = t.ShowAllRows ? rows.Count : Math.Min(rows.Count, first + DxTreeList.RowsPerPage);

            b.OpenElement(0, "div");
            RootAttributes.Add(b, 1, t.AdditionalAttributes, "dxbl-treelist", t.CssClass);
            b.OpenElement(4, "table");
            b.AddAttribute(5, "class", "dxbl-treelist-table");
            b.AddAttribute(6, "style", "width: 100%; border-collapse: collapse;");

            b.OpenElement(7, "colgroup");
            foreach (DxTreeListDataColumn column in columns)
            {
                b.OpenElement(8, "col");
                if (!string.IsNullOrWhiteSpace(column.Width))
                    b.AddAttribute(9, "style", $"width: {column.Width};");
                b.CloseElement();
            }
            b.CloseElement();

            b.OpenElement(10, "thead");
            b.OpenElement(11, "tr");
            foreach (DxTreeListDataColumn column in columns)
            {
                b.OpenElement(12, "th");
                b.AddAttribute(13, "class", "dxbl-treelist-header");
                b.AddAttribute(14, "style", "text-align: left; white-space: nowrap;" + (column.Sortable ? " cursor: pointer;" : ""));
                if (column.Sortable)
                    b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        t.SortDescending = t.SortColumn == column && !t.SortDescending;
                        t.SortColumn = column;
                    }));
                b.AddContent(16, column.HeaderText);
                if (t.SortColumn == column)
                    b.AddContent(17, t.SortDescending ? " \u25BC" : " \u25B2");
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();

            b.OpenElement(20, "tbody");
            if (rows.Count == 0)
            {
                b.OpenElement(21, "tr");
                b.OpenElement(22, "td");
                b.AddAttribute(23, "colspan", Math.Max(1, columns.Count));
                b.AddAttribute(24, "class", "dxbl-treelist-empty-data-area");
                b.AddContent(25, "No data to display");
                b.CloseElement();
                b.CloseElement();
            }
            for (int index = first; index < last; index++)
                RenderRow(b, t, rows[index], index, columns);
            b.CloseElement();
            b.CloseElement();

            if (pageCount > 1)
            {
                b.OpenElement(30, "nav");
                b.AddAttribute(31, "class", "dxbl-treelist-pager");
                b.AddAttribute(32, "style", "display: flex; gap: .25rem; padding: .25rem 0;");
                for (int page = 0; page < pageCount; page++)
                {
                    int target = page;
                    b.OpenElement(33, "button");
                    b.AddAttribute(34, "type", "button");
                    b.AddAttribute(35, "class", page == t.PageIndex ? "dxbl-treelist-pager-button dxbl-active" : "dxbl-treelist-pager-button");
                    b.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => t.PageIndex = target));
                    b.AddContent(37, (page + 1).ToString(CultureInfo.CurrentCulture));
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        void RenderRow(RenderTreeBuilder b, DxTreeList t, TreeListRow row, int visibleIndex, List<DxTreeListDataColumn> columns)
        {
            object item = row.DataItem;
            bool expanded = row.HasChildren && t.Expanded.Contains(item);
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", "dxbl-treelist-data-row");
            b.AddAttribute(2, "data-visible-index", visibleIndex);
            if (row.HasChildren)
                b.AddAttribute(3, "aria-expanded", expanded ? "true" : "false");
            b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                t.RowClick.InvokeAsync(new TreeListRowClickEventArgs(t, visibleIndex))));
            for (int c = 0; c < columns.Count; c++)
            {
                DxTreeListDataColumn column = columns[c];
                string text = ValueReader.Format(ValueReader.Get(item, column.FieldName), null);
                b.OpenElement(5, "td");
                b.AddAttribute(6, "class", "dxbl-treelist-data-cell");
                if (c == 0)
                {
                    b.AddAttribute(7, "style", $"padding-left: {row.Level * 1.25}rem; white-space: nowrap;");
                    b.OpenElement(8, "button");
                    b.AddAttribute(9, "type", "button");
                    b.AddAttribute(10, "class", "dxbl-treelist-expand-button");
                    b.AddAttribute(11, "style", "border: none; background: none; width: 1.25rem; padding: 0;" + (row.HasChildren ? " cursor: pointer;" : " visibility: hidden;"));
                    b.AddAttribute(12, "aria-label", expanded ? "Collapse" : "Expand");
                    b.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        if (!t.Expanded.Remove(item))
                            t.Expanded.Add(item);
                    }));
                    b.AddEventStopPropagationAttribute(14, "onclick", true);
                    b.AddContent(15, row.HasChildren ? (expanded ? "\u25BE" : "\u25B8") : "");
                    b.CloseElement();
                }
                RenderFragment<TreeListDataColumnCellDisplayTemplateContext> template = column.CellDisplayTemplate ?? t.DataColumnCellDisplayTemplate;
                if (template != null)
                    b.AddContent(16, template(new TreeListDataColumnCellDisplayTemplateContext(column, item, text)));
                else
                    b.AddContent(17, text);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}

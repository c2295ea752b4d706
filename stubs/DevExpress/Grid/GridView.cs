// Stand-in renderer of the DevExpress DxGrid, written from the app's callers: builds the HTML of the grid after
// its columns have registered (internal; the app only uses DxGrid).
using System.Globalization;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    internal sealed class GridView : ComponentBase
    {
        const int MaxFilterValues = 300;

        [Parameter] public DxGrid Grid { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            DxGrid g = Grid;
            List<GridRow> rows = g.BuildRows();
            var columns = g.DataColumns.Where(c => c.Shown).ToList();
            bool paged = !g.VirtualScrollingEnabled;
            int pageCount = paged ? Math.Max(1, (rows.Count + g.PageSize - 1) / g.PageSize) : 1;
            g.PageIndex = Math.Clamp(g.PageIndex, 0, pageCount - 1);
            int first = paged ? g.PageIndex * g.PageSize : 0;
            int last = paged ? Math.Min(rows.Count, first + g.PageSize) : rows.Count;

            b.OpenElement(0, "div");
            RootAttributes.Add(b, 1, g.AdditionalAttributes, "dxbl-grid", g.CssClass, "position: relative;");

            if (g.ShowGroupPanel)
                RenderGroupPanel(b, g);
            if (g.ColumnChooserVisible)
                RenderColumnChooser(b, g);

            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "dxbl-grid-table-container");
            b.AddAttribute(12, "style", g.VirtualScrollingEnabled ? "overflow: auto; max-height: 100%;" : "overflow-x: auto;");
            b.OpenElement(13, "table");
            b.AddAttribute(14, "class", "dxbl-grid-table");
            b.AddAttribute(15, "style", "width: 100%; border-collapse: collapse;");

            b.OpenElement(16, "colgroup");
            foreach (DxGridDataColumn column in columns)
            {
                b.OpenElement(17, "col");
                b.AddAttribute(18, "style", ColumnStyle(column));
                b.CloseElement();
            }
            b.CloseElement();

            RenderHeader(b, g, columns);

            b.OpenElement(30, "tbody");
            if (g.Data == null && g.SkeletonRowsEnabled == true)
            {
                for (int i = 0; i < Math.Min(g.PageSize, 5); i++)
                {
                    b.OpenElement(31, "tr");
                    b.AddAttribute(32, "class", "dxbl-grid-skeleton-row");
                    foreach (DxGridDataColumn _ in columns)
                        b.AddMarkupContent(33, "<td><span class=\"dxbl-grid-skeleton\" style=\"display:block;height:1em;border-radius:4px;background:rgba(0,0,0,.08);\"></span></td>");
                    b.CloseElement();
                }
            }
            else if (rows.Count == 0)
            {
                b.OpenElement(34, "tr");
                b.AddAttribute(35, "class", "dxbl-grid-empty-data-row");
                b.OpenElement(36, "td");
                b.AddAttribute(37, "colspan", Math.Max(1, columns.Count));
                b.AddAttribute(38, "class", "dxbl-grid-empty-data-area");
                if (g.EmptyDataAreaTemplate != null)
                    b.AddContent(39, g.EmptyDataAreaTemplate(new GridEmptyDataAreaTemplateContext()));
                else
                    b.AddContent(40, "No data to display");
                b.CloseElement();
                b.CloseElement();
            }
            else
            {
                for (int index = first; index < last; index++)
                    RenderRow(b, g, rows[index], index, columns);
            }
            b.CloseElement();

            bool footer = g.FooterDisplayMode == GridFooterDisplayMode.Always
                || (g.FooterDisplayMode == GridFooterDisplayMode.Auto && g.SummaryItems.Count > 0);
            if (footer)
                RenderFooter(b, g, columns);

            b.CloseElement(); // table
            b.CloseElement(); // container

            if (paged && pageCount > 1)
                RenderPager(b, g, pageCount);

            b.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // With a focused row, the first row is focused until the user clicks another; a focused item that
            // left the data hands the focus back to the first row.
            DxGrid g = Grid;
            if (!g.FocusedRowEnabled || g.VisibleRows == null)
                return;
            var dataRows = g.VisibleRows.Where(r => !r.IsGroup).ToList();
            bool focusedShown = g.FocusedItemKnown && g.FocusedItem != null && dataRows.Any(r => ReferenceEquals(r.DataItem, g.FocusedItem));
            if (!focusedShown)
            {
                object item = dataRows.FirstOrDefault()?.DataItem;
                if (!g.FocusedItemKnown || !ReferenceEquals(item, g.FocusedItem))
                {
                    await g.SetFocusedItemAsync(item);
                    StateHasChanged();
                }
            }
        }

        void RenderHeader(RenderTreeBuilder b, DxGrid g, List<DxGridDataColumn> columns)
        {
            b.OpenElement(0, "thead");
            b.OpenElement(1, "tr");
            b.AddAttribute(2, "class", "dxbl-grid-header-row");
            foreach (DxGridDataColumn column in columns)
            {
                b.OpenElement(3, "th");
                b.AddAttribute(4, "class", Css("dxbl-grid-header", column.Sortable ? "dxbl-grid-header-sortable" : null));
                b.AddAttribute(5, "style", "position: relative; text-align: left; white-space: nowrap;" + (column.Sortable ? " cursor: pointer;" : ""));
                if (column.Sortable)
                    b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => SortBy(g, column, e.ShiftKey)));
                if (column.CurrentSortOrder != GridColumnSortOrder.None)
                    b.AddAttribute(7, "aria-sort", column.CurrentSortOrder == GridColumnSortOrder.Ascending ? "ascending" : "descending");

                b.OpenElement(8, "span");
                b.AddAttribute(9, "class", "dxbl-grid-header-caption");
                b.AddContent(10, column.HeaderText);
                b.CloseElement();

                if (column.CurrentSortOrder != GridColumnSortOrder.None && !string.IsNullOrWhiteSpace(column.FieldName))
                {
                    b.OpenElement(11, "span");
                    b.AddAttribute(12, "class", "dxbl-grid-sort-glyph");
                    b.AddContent(13, column.CurrentSortOrder == GridColumnSortOrder.Ascending ? " \u25B2" : " \u25BC");
                    b.CloseElement();
                }

                bool filterButton = !string.IsNullOrWhiteSpace(column.FieldName)
                    && (g.FilterMenuButtonDisplayMode == GridFilterMenuButtonDisplayMode.Always
                        || (g.FilterMenuButtonDisplayMode == GridFilterMenuButtonDisplayMode.Auto && column.FilterValues != null));
                if (filterButton)
                {
                    b.OpenElement(14, "button");
                    b.AddAttribute(15, "type", "button");
                    b.AddAttribute(16, "class", Css("dxbl-grid-filter-menu-button", column.FilterValues != null ? "dxbl-active" : null));
                    b.AddAttribute(17, "title", "Filter");
                    b.AddAttribute(18, "style", "margin-left: .25em; border: none; background: none; cursor: pointer;" + (column.FilterValues != null ? " font-weight: bold;" : ""));
                    b.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        g.FilterMenuColumn = g.FilterMenuColumn == column ? null : column));
                    b.AddEventStopPropagationAttribute(20, "onclick", true);
                    b.AddContent(21, "\u23F7");
                    b.CloseElement();
                }
                if (g.FilterMenuColumn == column)
                    RenderFilterMenu(b, g, column);
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }

        void RenderFilterMenu(RenderTreeBuilder b, DxGrid g, DxGridDataColumn column)
        {
            var values = ValueReader.ToList(g.Data)
                .Select(i => g.CellText(i, column))
                .Distinct()
                .OrderBy(t => t, StringComparer.CurrentCultureIgnoreCase)
                .Take(MaxFilterValues)
                .ToList();

            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "dxbl-grid-filter-menu");
            b.AddAttribute(2, "style", "position: absolute; z-index: 10; top: 100%; left: 0; min-width: 12rem; max-height: 20rem; overflow: auto; background: #fff; border: 1px solid #ccc; padding: .5rem; font-weight: normal; cursor: default;");
            b.AddEventStopPropagationAttribute(3, "onclick", true);

            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "dxbl-grid-filter-menu-buttons");
            AddButton(b, 6, "Select All", () => column.FilterValues = null);
            AddButton(b, 7, "Clear", () => column.FilterValues = new HashSet<string>());
            AddButton(b, 8, "Close", () => g.FilterMenuColumn = null);
            b.CloseElement();

            foreach (string value in values)
            {
                b.OpenElement(10, "label");
                b.AddAttribute(11, "style", "display: block; white-space: nowrap;");
                b.OpenElement(12, "input");
                b.AddAttribute(13, "type", "checkbox");
                b.AddAttribute(14, "checked", column.FilterValues == null || column.FilterValues.Contains(value));
                b.AddAttribute(15, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                {
                    bool check = e.Value is bool v && v;
                    column.FilterValues ??= new HashSet<string>(values);
                    if (check)
                        column.FilterValues.Add(value);
                    else
                        column.FilterValues.Remove(value);
                    if (values.All(column.FilterValues.Contains))
                        column.FilterValues = null;
                    g.PageIndex = 0;
                }));
                b.CloseElement();
                b.AddContent(16, " " + (value.Length == 0 ? "(Blanks)" : value));
                b.CloseElement();
            }
            b.CloseElement();
        }

        void RenderRow(RenderTreeBuilder b, DxGrid g, GridRow row, int visibleIndex, List<DxGridDataColumn> columns)
        {
            if (row.IsGroup)
            {
                bool collapsed = g.CollapsedGroups.Contains(row.GroupKey);
                b.OpenElement(0, "tr");
                b.AddAttribute(1, "class", "dxbl-grid-group-row");
                b.OpenElement(2, "td");
                b.AddAttribute(3, "colspan", Math.Max(1, columns.Count));
                b.AddAttribute(4, "style", $"padding-left: {row.Level * 1.5 + .25}em; font-weight: 600;");
                b.OpenElement(5, "button");
                b.AddAttribute(6, "type", "button");
                b.AddAttribute(7, "class", "dxbl-grid-group-expand-button");
                b.AddAttribute(8, "aria-expanded", (!collapsed).ToString().ToLowerInvariant());
                b.AddAttribute(9, "style", "border: none; background: none; cursor: pointer;");
                b.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    if (!g.CollapsedGroups.Remove(row.GroupKey))
                        g.CollapsedGroups.Add(row.GroupKey);
                }));
                b.AddContent(11, collapsed ? "\u25B8" : "\u25BE");
                b.CloseElement();
                b.AddContent(12, $" {row.GroupColumn.HeaderText}: {row.GroupText} (Count: {row.Count.ToString(CultureInfo.CurrentCulture)})");
                b.CloseElement();
                b.CloseElement();
                return;
            }

            object item = row.DataItem;
            bool selected = g.Selected.Contains(item);
            bool focused = g.FocusedRowEnabled && g.FocusedItemKnown && ReferenceEquals(g.FocusedItem, item);
            b.OpenElement(20, "tr");
            b.AddAttribute(21, "class", Css("dxbl-grid-data-row", selected ? "dxbl-grid-selected-row" : null, focused ? "dxbl-grid-focused-row" : null));
            b.AddAttribute(22, "aria-selected", selected.ToString().ToLowerInvariant());
            b.AddAttribute(23, "data-visible-index", visibleIndex);
            if (selected || focused)
                b.AddAttribute(24, "style", focused ? "background-color: rgba(13, 110, 253, .18);" : "background-color: rgba(13, 110, 253, .1);");
            b.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnRowClickAsync(g, item, visibleIndex, e)));
            foreach (DxGridDataColumn column in columns)
            {
                object value = ValueReader.Get(item, column.FieldName);
                string text = ValueReader.Format(value, column.DisplayFormat);
                b.OpenElement(26, "td");
                b.AddAttribute(27, "class", "dxbl-grid-data-cell");
                if (column.CellDisplayTemplate != null)
                    b.AddContent(28, column.CellDisplayTemplate(new GridDataColumnCellDisplayTemplateContext(item, value, text)));
                else
                    b.AddContent(29, text);
                b.CloseElement();
            }
            b.CloseElement();
        }

        void RenderFooter(RenderTreeBuilder b, DxGrid g, List<DxGridDataColumn> columns)
        {
            // Each summary stands under its column; one whose column is not shown goes under the first column.
            var texts = columns.ToDictionary(c => c, _ => new List<string>());
            foreach (DxGridSummaryItem item in g.SummaryItems)
            {
                DxGridDataColumn column = g.DataColumns.FirstOrDefault(c => c.FieldName == item.FieldName);
                DxGridDataColumn target = column != null && column.Shown ? column : columns.FirstOrDefault();
                if (target != null)
                    texts[target].Add(item.Compute(g.FilteredItems, column));
            }
            b.OpenElement(0, "tfoot");
            b.OpenElement(1, "tr");
            b.AddAttribute(2, "class", "dxbl-grid-footer-row");
            foreach (DxGridDataColumn column in columns)
            {
                b.OpenElement(3, "td");
                b.AddAttribute(4, "class", "dxbl-grid-footer-cell");
                foreach (string text in texts[column])
                {
                    b.OpenElement(5, "div");
                    b.AddAttribute(6, "class", "dxbl-grid-summary-item");
                    b.AddContent(7, text);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }

        void RenderPager(RenderTreeBuilder b, DxGrid g, int pageCount)
        {
            b.OpenElement(0, "nav");
            b.AddAttribute(1, "class", "dxbl-grid-pager");
            b.AddAttribute(2, "style", "display: flex; gap: .25rem; align-items: center; padding: .25rem 0;");
            AddPagerButton(b, g, "\u2039", g.PageIndex - 1, g.PageIndex == 0, false);
            foreach (int page in PagerPages(g.PageIndex, pageCount))
            {
                if (page < 0)
                    b.AddMarkupContent(3, "<span class=\"dxbl-grid-pager-ellipsis\">\u2026</span>");
                else
                    AddPagerButton(b, g, (page + 1).ToString(CultureInfo.CurrentCulture), page, false, page == g.PageIndex);
            }
            AddPagerButton(b, g, "\u203A", g.PageIndex + 1, g.PageIndex >= pageCount - 1, false);
            b.CloseElement();
        }

        static IEnumerable<int> PagerPages(int current, int count)
        {
            int previous = -1;
            for (int page = 0; page < count; page++)
            {
                if (page == 0 || page == count - 1 || Math.Abs(page - current) <= 2)
                {
                    if (previous >= 0 && page - previous > 1)
                        yield return -1;
                    yield return page;
                    previous = page;
                }
            }
        }

        void AddPagerButton(RenderTreeBuilder b, DxGrid g, string text, int page, bool disabled, bool current)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "class", Css("dxbl-grid-pager-button", current ? "dxbl-active" : null));
            b.AddAttribute(3, "disabled", disabled);
            if (current)
                b.AddAttribute(4, "aria-current", "page");
            b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => g.PageIndex = page));
            b.AddContent(6, text);
            b.CloseElement();
        }

        void RenderGroupPanel(RenderTreeBuilder b, DxGrid g)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "dxbl-grid-group-panel");
            b.AddAttribute(2, "style", "display: flex; flex-wrap: wrap; gap: .5rem; align-items: center; padding: .25rem 0;");
            if (g.GroupColumns.Count == 0)
                b.AddMarkupContent(3, "<span class=\"dxbl-grid-group-panel-text\">Choose a column to group by</span>");
            foreach (DxGridDataColumn column in g.GroupColumns.ToList())
            {
                b.OpenElement(4, "span");
                b.AddAttribute(5, "class", "dxbl-grid-group-panel-item");
                b.AddAttribute(6, "style", "border: 1px solid #ccc; border-radius: 4px; padding: 0 .25rem;");
                b.AddContent(7, column.HeaderText);
                b.OpenElement(8, "button");
                b.AddAttribute(9, "type", "button");
                b.AddAttribute(10, "title", "Ungroup");
                b.AddAttribute(11, "style", "border: none; background: none; cursor: pointer;");
                b.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    g.GroupColumns.Remove(column);
                    g.CollapsedGroups.Clear();
                }));
                b.AddContent(13, "\u00D7");
                b.CloseElement();
                b.CloseElement();
            }
            var candidates = g.DataColumns.Where(c => !string.IsNullOrWhiteSpace(c.FieldName) && !g.GroupColumns.Contains(c)).ToList();
            if (candidates.Count > 0)
            {
                b.OpenElement(14, "select");
                b.AddAttribute(15, "class", "dxbl-grid-group-panel-select");
                b.AddAttribute(16, "value", "");
                b.AddAttribute(17, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                {
                    if (int.TryParse(e.Value?.ToString(), out int i) && i >= 0 && i < candidates.Count)
                    {
                        g.GroupColumns.Add(candidates[i]);
                        g.PageIndex = 0;
                    }
                }));
                b.OpenElement(18, "option");
                b.AddAttribute(19, "value", "");
                b.AddContent(20, "Group by\u2026");
                b.CloseElement();
                for (int i = 0; i < candidates.Count; i++)
                {
                    b.OpenElement(21, "option");
                    b.AddAttribute(22, "value", i.ToString(CultureInfo.InvariantCulture));
                    b.AddContent(23, string.IsNullOrWhiteSpace(candidates[i].HeaderText) ? candidates[i].FieldName : candidates[i].HeaderText);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        void RenderColumnChooser(RenderTreeBuilder b, DxGrid g)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "dxbl-grid-column-chooser");
            b.AddAttribute(2, "role", "dialog");
            b.AddAttribute(3, "style", "position: absolute; z-index: 20; right: 0; top: 0; min-width: 12rem; background: #fff; border: 1px solid #ccc; padding: .5rem;");
            b.OpenElement(4, "div");
            b.AddAttribute(5, "style", "display: flex; justify-content: space-between; font-weight: 600;");
            b.AddContent(6, "Column Chooser");
            AddButton(b, 7, "\u00D7", () => g.ColumnChooserVisible = false);
            b.CloseElement();
            foreach (DxGridDataColumn column in g.DataColumns.Where(c => c.ShowInColumnChooser))
            {
                b.OpenElement(8, "label");
                b.AddAttribute(9, "style", "display: block;");
                b.OpenElement(10, "input");
                b.AddAttribute(11, "type", "checkbox");
                b.AddAttribute(12, "checked", column.Shown);
                b.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => column.Shown = e.Value is bool v && v));
                b.CloseElement();
                b.AddContent(14, " " + (string.IsNullOrWhiteSpace(column.HeaderText) ? column.FieldName : column.HeaderText));
                b.CloseElement();
            }
            b.CloseElement();
        }

        void AddButton(RenderTreeBuilder b, int sequence, string text, Action click)
        {
            b.OpenRegion(sequence);
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "style", "margin: 0 .25rem .25rem 0;");
            b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, click));
            b.AddContent(4, text);
            b.CloseElement();
            b.CloseRegion();
        }

        /// <summary>
        /// This stub treats a Ctrl-click on a header like a plain click: it sorts by this column
        /// alone and resets the others. In DevExpress DxGrid, Ctrl-click clears the sort of the
        /// clicked column.
        /// </summary>
        static void SortBy(DxGrid g, DxGridDataColumn column, bool keepOthers)
        {
            GridColumnSortOrder next = column.CurrentSortOrder == GridColumnSortOrder.Ascending
                ? GridColumnSortOrder.Descending
                : GridColumnSortOrder.Ascending;
            if (!keepOthers)
            {
                foreach (DxGridDataColumn other in g.DataColumns.Where(c => c != column))
                    other.CurrentSortOrder = GridColumnSortOrder.None;
                column.CurrentSortIndex = 0;
            }
            else if (column.CurrentSortOrder == GridColumnSortOrder.None)
            {
                column.CurrentSortIndex = g.SortColumns().Count();
            }
            column.CurrentSortOrder = next;
        }

        async Task OnRowClickAsync(DxGrid g, object item, int visibleIndex, MouseEventArgs e)
        {
            if (g.FocusedRowEnabled)
                await g.SetFocusedItemAsync(item);
            if (g.AllowSelectRowByClick)
            {
                bool changed;
                // Only Ctrl or Cmd toggles a single row here, and Shift-click replaces the
                // selection just like a plain click. In DevExpress DxGrid with multiple selection,
                // Shift-click selects the range of rows up to the clicked one.
                if (g.SelectionMode == GridSelectionMode.Multiple && (e.CtrlKey || e.MetaKey))
                    changed = g.Selected.Remove(item) || g.Selected.Add(item);
                else
                    changed = g.ReplaceSelection(item);
                if (changed)
                    await g.RaiseSelectionChangedAsync();
            }
            await g.RowClick.InvokeAsync(new GridRowClickEventArgs(g, visibleIndex));
        }

        static string ColumnStyle(DxGridDataColumn column)
        {
            string style = string.IsNullOrWhiteSpace(column.Width) ? "" : $"width: {column.Width};";
            if (column.MinWidth > 0)
                style += $" min-width: {column.MinWidth}px;";
            return style;
        }

        static string Css(params string[] classes) => string.Join(" ", classes.Where(c => !string.IsNullOrWhiteSpace(c)));
    }
}

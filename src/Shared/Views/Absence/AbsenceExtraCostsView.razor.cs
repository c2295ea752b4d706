/*
 * Shows absence extra-cost entries in a paged DevExpress grid and lets the user add or edit them
 * in a drawer. On init the list comes from ObjectExtension.GenerateTestData, and BuildRenderTree
 * builds the layout, the add button and the grid by hand. The add button and a row click both go
 * to OpenExtraCostDrawer, which stores the entry being edited in _selectedExtraCost and sends the
 * drawer component and its callbacks through DrawerService. The accept callback, OnAccept, inserts
 * or replaces that entry in ExtraCosts by Id and closes the drawer, while cancel only closes it.
 * OnAccept depends on OpenExtraCostDrawer having set _selectedExtraCost first.
 */
using System.Globalization;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Components.Drawers;
using Newtonsoft.Json;

namespace DorlaBex.Shared.Views.Absence
{
    public class AbsenceExtraCostsView : ComponentBase
    {
        /// <summary>
        /// Opens and closes the drawer: a DrawerOptions value passed to DrawerSubject.Next shows a
        /// component, and null closes it.
        /// </summary>
        [Inject]
        public DrawerService DrawerService { get; set; } = null;

        /// <summary>
        /// Backs the grid directly. OnAccept changes this list in place, so the grid shows the
        /// change on the next render.
        /// </summary>
        public List<AbsenceExtraCost> ExtraCosts = new List<AbsenceExtraCost> ();

        /// <summary>
        /// Holds the entry the open drawer is editing. It is passed to the drawer as SelectedEntry
        /// and read back in OnAccept, then reset to null.
        /// </summary>
        private AbsenceExtraCost _selectedExtraCost = null;
        private bool IsAdd = false;

        /// <summary>
        /// Supplies every caption and button text in the render tree, looked up by key.
        /// </summary>
        [Inject]
        private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null;

        /// <summary>
        /// Replaces the field's empty list before the first render, so the grid never starts with
        /// the initial empty list.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Called with a fresh empty list and the arguments 20, 1, 5 and 2. Its result becomes
            // the grid data.
            ExtraCosts = ObjectExtension.GenerateTestData(new List<AbsenceExtraCost>(), 20, 1, 5, 2);

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// A null args value comes from the add button and opens the drawer on a blank entry. A row
        /// click opens it on a copy of the matching entry, which OnAccept writes back.
        /// </summary>
        private void OpenExtraCostDrawer (GridRowClickEventArgs args = null)
        {
            // The add button passes no args, so this blank entry, whose Id OnAccept will fill, is
            // what the drawer gets.
            AbsenceExtraCost extraCost = new AbsenceExtraCost();

            if (args != null)
            {
                // Reads the Id through the hidden Id column instead of a data item, because the
                // click args only give a visible row index.
                string extraCostId = (string)args.Grid.GetRowValue(args.VisibleIndex, "Id");

                // Falls back to a blank entry if no entry matches, so the drawer always receives
                // an object.
                extraCost = ExtraCosts.Find(cost => cost.Id == extraCostId) ?? new AbsenceExtraCost();
                // A JSON round trip builds a separate object. Changes made to it in the drawer
                // stay off the grid row until OnAccept puts it in the list, and a cancel leaves
                // the row as it was.
                extraCost = JsonConvert.DeserializeObject<AbsenceExtraCost>(JsonConvert.SerializeObject(extraCost));
            }

            // Must be set before the drawer opens, because OnAccept reads this field and not the
            // drawer's parameter.
            _selectedExtraCost = extraCost;

            // The OnCancel callback sends null, the same close signal OnAccept sends, but it
            // leaves _selectedExtraCost set. The next open overwrites it.
            DrawerService.DrawerSubject.Next(new DrawerOptions
            {
                Component = typeof(AbsenceExtraCostsDrawer),
                Parameters = new Dictionary<string, object>
                    {
                        { "SelectedEntry", _selectedExtraCost },
                        { "OnAccept", EventCallback.Factory.Create(this, OnAccept) },
                        { "OnCancel", EventCallback.Factory.Create(this, () => DrawerService.DrawerSubject.Next(null)) }
                    }
            });
        }

        /// <summary>
        /// Tells add from edit by whether the selected entry already has an Id.
        /// </summary>
        private void OnAccept ()
        {
            // An entry that came from a row click keeps its Id, so it takes the place of the
            // original at the same position in the list.
            if (_selectedExtraCost.Id != null)
            {
                var index = ExtraCosts.FindIndex(cost => cost.Id == _selectedExtraCost.Id);

                ExtraCosts[index] = _selectedExtraCost;
            } else
            {
                // A new entry gets a fresh GUID string here. Later clicks on its row can then find
                // it by Id like any other entry.
                _selectedExtraCost.Id = Guid.NewGuid().ToString();

                ExtraCosts.Add(_selectedExtraCost);
            }

            // Clearing the selection before closing means a new open must pick an entry again.
            _selectedExtraCost = null;
            DrawerService.DrawerSubject.Next(null);
        }

        /// <summary>
        /// Builds the markup in code. Each sequence number is a fixed constant that Blazor uses to
        /// diff renders, so numbers must stay literal and unique and not be computed in loops.
        /// </summary>
        protected override void BuildRenderTree (RenderTreeBuilder builder)
        {
            // ViewLayout takes the headline, an actions fragment and a body fragment. The actions
            // fill the header, which ViewHeaderInline set to true shows inline.
            builder.OpenComponent<ViewLayout>(0);
            builder.AddComponentParameter(1, "ViewHeaderInline", true);
            builder.AddComponentParameter(2, "ViewHeadline", (string)Localizer["Extra-Costs"]);
            builder.AddAttribute(3, "ViewActions", (RenderFragment)(actionsBuilder =>
            {
                actionsBuilder.OpenElement(4, "div");
                actionsBuilder.AddAttribute(5, "class", "pdm-view-actions");
                actionsBuilder.OpenComponent<DxButton>(6);
                // Passes null on purpose so OpenExtraCostDrawer takes the add path with a blank
                // entry.
                actionsBuilder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenExtraCostDrawer(null)));
                actionsBuilder.AddComponentParameter(8, "IconCssClass", "ph-thin ph-plus");
                actionsBuilder.AddComponentParameter(9, "IconPosition", ButtonIconPosition.BeforeText);
                actionsBuilder.AddComponentParameter(10, "RenderStyle", ButtonRenderStyle.Primary);
                actionsBuilder.AddComponentParameter(11, "Text", (string)Localizer["AddEntry"]);
                actionsBuilder.CloseComponent();
                actionsBuilder.CloseElement();
            }));
            // The body wraps the grid in a scrollable div. Its --offset-y value is a CSS variable
            // read by the pdm-scrollable styles.
            builder.AddAttribute(12, "ViewBody", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenElement(13, "div");
                bodyBuilder.AddAttribute(14, "class", "pdm-scrollable");
                bodyBuilder.AddAttribute(15, "style", "--offset-y: 3rem");
                bodyBuilder.OpenComponent<DxGrid>(16);
                bodyBuilder.AddComponentParameter(17, "CssClass", "pdm-grid");
                bodyBuilder.AddComponentParameter(18, "Data", ExtraCosts);
                bodyBuilder.AddComponentParameter(19, "PageSize", 10);
                // The method group binds to the optional parameter, so a row click passes its args
                // and takes the edit path.
                bodyBuilder.AddComponentParameter(20, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OpenExtraCostDrawer));
                bodyBuilder.AddComponentParameter(21, "SkeletonRowsEnabled", (bool?)true);
                // Evaluated on each render. For example, 11 entries turn virtual scrolling on and
                // 10 or fewer leave plain paging with PageSize 10.
                bodyBuilder.AddComponentParameter(22, "VirtualScrollingEnabled", ExtraCosts.Count > 10);
                bodyBuilder.AddAttribute(23, "Columns", (RenderFragment)(columnsBuilder =>
                {
                    // A hidden Id column keeps Id a grid field. OpenExtraCostDrawer reads it by
                    // name to find the clicked entry.
                    columnsBuilder.OpenComponent<DxGridDataColumn>(24);
                    columnsBuilder.AddComponentParameter(25, "FieldName", "Id");
                    columnsBuilder.AddComponentParameter(26, "Visible", false);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(28);
                    columnsBuilder.AddComponentParameter(29, "Caption", (string)Localizer["Date"]);
                    columnsBuilder.AddComponentParameter(30, "FieldName", "Date");
                    columnsBuilder.AddComponentParameter(31, "Width", "10rem");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(33);
                    columnsBuilder.AddComponentParameter(34, "Caption", (string)Localizer["Project"]);
                    columnsBuilder.AddComponentParameter(35, "FieldName", "ProjectTitle");
                    columnsBuilder.AddComponentParameter(36, "Width", "100%");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(38);
                    columnsBuilder.AddComponentParameter(39, "Caption", (string)Localizer["ExtraCostType"]);
                    columnsBuilder.AddComponentParameter(40, "FieldName", "ExtraCostType");
                    columnsBuilder.AddComponentParameter(41, "Width", "10rem");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(43);
                    columnsBuilder.AddComponentParameter(44, "Caption", (string)Localizer["Amount"]);
                    columnsBuilder.AddComponentParameter(45, "FieldName", "Amount");
                    columnsBuilder.AddComponentParameter(46, "Width", "5rem");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(48);
                    columnsBuilder.AddComponentParameter(49, "Caption", (string)Localizer["Unit"]);
                    columnsBuilder.AddComponentParameter(50, "FieldName", "Unit");
                    columnsBuilder.AddComponentParameter(51, "Width", "5rem");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(53);
                    columnsBuilder.AddComponentParameter(54, "Caption", (string)Localizer["VAT"]);
                    columnsBuilder.AddComponentParameter(55, "FieldName", "VAT");
                    columnsBuilder.AddComponentParameter(56, "Width", "7.5rem");
                    // VAT is stored as a whole percent and divided by 100 before P2 formatting.
                    // For example, 19 becomes 0.19, which shows as "19.00%" in en-US.
                    columnsBuilder.AddAttribute(57, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                    {
                        cellBuilder.AddContent(58, (((AbsenceExtraCost)context.DataItem).VAT / 100d).ToString("P2", CultureInfo.CurrentCulture));
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(60);
                    columnsBuilder.AddComponentParameter(61, "Caption", (string)Localizer["GrossUnitPrice"]);
                    columnsBuilder.AddComponentParameter(62, "FieldName", "GrossUnitPrice");
                    columnsBuilder.AddComponentParameter(63, "Width", "10rem");
                    columnsBuilder.AddAttribute(64, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                    {
                        // C2 formats with the current culture's currency symbol and two decimals.
                        // For example, 12.5 shows as "$12.50" in en-US.
                        cellBuilder.AddContent(65, ((AbsenceExtraCost)context.DataItem).GrossUnitPrice.ToString("C2", CultureInfo.CurrentCulture));
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(67);
                    columnsBuilder.AddComponentParameter(68, "Caption", (string)Localizer["NetUnitPrice"]);
                    columnsBuilder.AddComponentParameter(69, "FieldName", "NetUnitPrice");
                    columnsBuilder.AddComponentParameter(70, "Width", "10rem");
                    columnsBuilder.AddAttribute(71, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                    {
                        // Same formatting as the gross price. The stored value is shown as is,
                        // without any calculation.
                        cellBuilder.AddContent(72, ((AbsenceExtraCost)context.DataItem).NetUnitPrice.ToString("C2", CultureInfo.CurrentCulture));
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<DxGridDataColumn>(74);
                    columnsBuilder.AddComponentParameter(75, "Caption", (string)Localizer["TotalCosts"]);
                    columnsBuilder.AddComponentParameter(76, "FieldName", "TotalCosts");
                    columnsBuilder.AddComponentParameter(77, "Width", "10rem");
                    columnsBuilder.AddAttribute(78, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cellBuilder =>
                    {
                        // TotalCosts is read from the entry as stored. The grid does not derive it
                        // from amount and unit price.
                        cellBuilder.AddContent(79, ((AbsenceExtraCost)context.DataItem).TotalCosts.ToString("C2", CultureInfo.CurrentCulture));
                    }));
                    columnsBuilder.CloseComponent();
                }));
                bodyBuilder.CloseComponent();
                bodyBuilder.CloseElement();
            }));
            // Closes the ViewLayout opened at the start. Every Open call needs a matching Close,
            // or the render tree breaks.
            builder.CloseComponent();
        }
    }
}

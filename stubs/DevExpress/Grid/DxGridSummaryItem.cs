// Stand-in for the DevExpress DxGridSummaryItem component, written from the app's callers: it renders nothing
// itself; the DxGrid around it computes it over its (filtered) rows and shows it in the footer.
using System.Globalization;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxGridSummaryItem : ComponentBase, IDisposable
    {
        [CascadingParameter] DxGrid OwnerGrid { get; set; }

        /// <summary>Text pattern; {0} is the computed value, {1} the column caption.</summary>
        [Parameter] public string DisplayText { get; set; }
        [Parameter] public string FieldName { get; set; }
        [Parameter] public GridSummaryItemType SummaryType { get; set; }

        protected override void OnInitialized()
        {
            if (OwnerGrid == null)
                throw new InvalidOperationException($"{nameof(DxGridSummaryItem)} must be placed in the TotalSummary of a {nameof(DxGrid)}.");
            OwnerGrid.AddSummaryItem(this);
        }

        protected override bool ShouldRender() => false;

        public void Dispose() => OwnerGrid?.RemoveSummaryItem(this);

        internal string Compute(IReadOnlyList<object> items, DxGridDataColumn column)
        {
            object value = null;
            var values = items.Select(i => ValueReader.Get(i, FieldName)).Where(v => v != null).ToList();
            switch (SummaryType)
            {
                case GridSummaryItemType.Count:
                    value = items.Count;
                    break;
                case GridSummaryItemType.Sum:
                    value = values.Where(ValueReader.IsNumber).Sum(v => Convert.ToDecimal(v));
                    break;
                case GridSummaryItemType.Avg:
                    var numbers = values.Where(ValueReader.IsNumber).Select(v => Convert.ToDecimal(v)).ToList();
                    value = numbers.Count == 0 ? null : numbers.Average();
                    break;
                case GridSummaryItemType.Min:
                    value = values.Count == 0 ? null : values.Aggregate((a, b) => ValueReader.Compare(a, b) <= 0 ? a : b);
                    break;
                case GridSummaryItemType.Max:
                    value = values.Count == 0 ? null : values.Aggregate((a, b) => ValueReader.Compare(a, b) >= 0 ? a : b);
                    break;
                default:
                    return string.Empty;
            }
            string caption = column?.HeaderText ?? FieldName;
            string valueText = SummaryType == GridSummaryItemType.Count
                ? ((int)value).ToString(CultureInfo.CurrentCulture)
                : ValueReader.Format(value, SummaryType is GridSummaryItemType.Min or GridSummaryItemType.Max ? column?.DisplayFormat : null);
            string pattern = string.IsNullOrEmpty(DisplayText) ? SummaryType + ": {0}" : DisplayText;
            return string.Format(CultureInfo.CurrentCulture, pattern, valueText, caption);
        }
    }
}

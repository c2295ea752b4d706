// Stand-in for the DevExpress ComboBoxItemDisplayTemplateContext<TData> (context of DxComboBox.ItemDisplayTemplate),
// written from the app's callers, which read DataItem.
namespace DevExpress.Blazor;

public class ComboBoxItemDisplayTemplateContext<TData>
{
    internal ComboBoxItemDisplayTemplateContext(TData dataItem) => DataItem = dataItem;

    /// <summary>The list item being displayed.</summary>
    public TData DataItem { get; }
}

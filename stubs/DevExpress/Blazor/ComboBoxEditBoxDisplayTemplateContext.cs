// Stand-in for the DevExpress ComboBoxEditBoxDisplayTemplateContext<TData, TValue> (context of
// DxComboBox.EditBoxDisplayTemplate), written from the app's callers, which read DataItem.
namespace DevExpress.Blazor;

public class ComboBoxEditBoxDisplayTemplateContext<TData, TValue>
{
    internal ComboBoxEditBoxDisplayTemplateContext(TData dataItem) => DataItem = dataItem;

    /// <summary>The selected list item shown in the edit box.</summary>
    public TData DataItem { get; }
}

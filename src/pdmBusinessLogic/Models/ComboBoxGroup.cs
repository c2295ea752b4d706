namespace pdmBusinessLogicWeb.Models
{
    /// <summary>
    /// A group of combo box entries under a heading.
    /// </summary>
    public class ComboBoxGroup<T>
    {
        public string GroupText { get; set; }
    }
}

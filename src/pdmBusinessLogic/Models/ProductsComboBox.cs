using System;

namespace pdmBusinessLogicWeb.Models
{
    /// <summary>
    /// An entry of a combo box of products (for example expense types): its key and its text.
    /// </summary>
    public class ProductsComboBox
    {
        public Guid Id { get; set; }
        public string Value { get; set; }
    }
}

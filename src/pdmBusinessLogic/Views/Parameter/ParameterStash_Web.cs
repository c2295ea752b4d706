namespace pdmBusinessLogicWeb.Views.Parameter
{
    /// <summary>
    /// A stored user parameter of the PDM API (/parameters/stashuserparameters): Value holds its
    /// JSON text.
    /// </summary>
    public class ParameterStash_Web
    {
        public string Value { get; set; }
    }
}

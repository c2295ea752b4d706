namespace pdmBusinessLogicWeb.Views.Finance
{
    /// <summary>
    /// A position of an offer. The offer pages only keep an empty list of them.
    /// </summary>
    public class OfferItem_Web
    {
    }
}

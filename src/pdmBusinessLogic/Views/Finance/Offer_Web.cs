using System;

namespace pdmBusinessLogicWeb.Views.Finance
{
    /// <summary>
    /// An offer of the PDM API (/finance/offers), shown by the offer, invoice and fee lists.
    /// Status is one EOfferStateOptions value; Changed and ChangedBy stay null for an offer never changed.
    /// </summary>
    public class Offer_Web
    {
        public long Id { get; set; }
        public string Subject { get; set; }
        public DateTime Created { get; set; }
        public int? Status { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}

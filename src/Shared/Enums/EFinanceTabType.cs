/*
 * Seven finance tab kinds, Overview (0) through New (6).
 */
namespace DorlaBex.Shared.Enums;

public enum EFinanceTabType
{
    Overview,
    ExtraCosts,
    Offer,
    Invoices,
    FeeDetermination,
    Sales,
    New
}

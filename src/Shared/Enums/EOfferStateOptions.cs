/*
 * Bit flags for offer states; All is 0x3F, the OR of the six single bits.
 */
using System;

namespace DorlaBex.Shared.Enums;

[Flags]
public enum EOfferStateOptions
{
    None = 0,
    Draft = 1,
    InProgress = 2,
    Received = 4,
    Charged = 8,
    PartlyCharged = 0x10,
    Rejected = 0x20,
    All = 0x3F
}

/*
 * Service list flags; All is its own bit 8, not Short|Medium|Long (7).
 */
using System;

namespace DorlaBex.Shared.Enums;

[Flags]
public enum EServiceListType
{
    None = 0,
    Short = 1,
    Medium = 2,
    Long = 4,
    All = 8
}

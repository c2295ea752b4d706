/*
 * Named breakpoints, each holding an ascending integer threshold from 0 to 1400.
 */
namespace DorlaBex.Shared.Enums;

public enum EBreakpoint
{
    Xs = 0,
    Sm = 576,
    Md = 776,
    Lg = 992,
    Xl = 1200,
    Xxl = 1400
}

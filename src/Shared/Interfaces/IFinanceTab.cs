/*
 * Finance tab contract pairing a finance tab kind with a name.
 */
using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Interfaces;

public interface IFinanceTab
{
    EFinanceTabType Type { get; set; }

    string Name { get; set; }
}

/*
 * Finance tab that adds an optional Id, null until set.
 */
using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Models.Tabs;

public class FinanceTab : Tab<EFinanceTabType>
{
    public string? Id { get; set; } = null;
}

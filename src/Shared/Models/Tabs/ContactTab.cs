/*
 * Contact tab with nothing added; its Type is an EContactTabType.
 */
using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Models.Tabs;

public class ContactTab : Tab<EContactTabType>
{
}

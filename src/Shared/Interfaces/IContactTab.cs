/*
 * Contact tab contract pairing a contact tab kind with a name.
 */
using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Interfaces;

public interface IContactTab
{
    EContactTabType Type { get; set; }

    string Name { get; set; }
}

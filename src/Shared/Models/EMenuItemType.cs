/*
 * Menu item kinds: Default (0) and Destructive (1).
 */
namespace DorlaBex.Shared.Models;

public enum EMenuItemType
{
    Default,
    Destructive
}

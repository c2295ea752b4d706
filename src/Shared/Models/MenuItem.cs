/*
 * Menu entry with a title, an icon, a type that defaults to Default, and an optional click
 * callback.
 */
namespace DorlaBex.Shared.Models;

public class MenuItem
{
    public string Title { get; set; } = string.Empty;
    public string Icon { get; set; } = string.Empty;
    public EMenuItemType Type { get; set; } = EMenuItemType.Default;
    public Action? OnClick { get; set; }
}

/*
 * Navigation entry with a title, icon class and route, active and special flags that start false,
 * and a Notifications count that is null when unset.
 */
namespace DorlaBex.Shared.Models;

public class NavigationItem
{
    public string Title { get; set; } = "";
    public string IconClass { get; set; } = "";
    public string Route { get; set; } = "";
    public bool IsActive { get; set; } = false;
    public bool IsSpecial { get; set; } = false;
    public int? Notifications {get; set;} = null;
}

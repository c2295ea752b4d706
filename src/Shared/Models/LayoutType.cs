namespace DorlaBex.Shared.Models;

/// <summary>
/// Where a sub-navigation item is offered: in the side bar or in the bottom navigation.
/// </summary>
public enum LayoutType
{
    Sidebar,
    BottomNavigation
}

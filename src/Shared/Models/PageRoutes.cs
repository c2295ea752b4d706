namespace DorlaBex.Shared.Models;

/// <summary>
/// Base-relative paths of the hub pages, as PathResolver and the sub-navigation compare them.
/// </summary>
public static class PageRoutes
{
    public const string Contacts = "contacts";
    public const string Finance = "finance";
}

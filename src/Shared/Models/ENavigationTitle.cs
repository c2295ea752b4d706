/*
 * Navigation titles; Home, value 0, is the only member.
 */
namespace DorlaBex.Shared.Models;

public enum ENavigationTitle
{
    Home
}

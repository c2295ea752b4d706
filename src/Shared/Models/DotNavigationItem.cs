/*
 * One entry of a dot navigation: a title, a fragment, and an active flag that starts false.
 */
namespace DorlaBex.Shared.Models;

public class DotNavigationItem
{
    public string Title { get; set; } = "";
    public string Fragment { get; set; } = "";
    public bool IsActive { get; set; } = false;
}

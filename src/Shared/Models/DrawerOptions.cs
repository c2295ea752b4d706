/*
 * Names the component type a drawer shows, with optional parameters for it and a drawer size of
 * Small unless set.
 */
namespace DorlaBex.Shared.Models;

public class DrawerOptions()
{
    public required Type Component { get; set; }
    public IDictionary<string, object>? Parameters { get; set; }
    public EDrawerSize DrawerSize { get; set; } = EDrawerSize.Small;
}

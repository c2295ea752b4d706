/*
 * Height and width pair stored as doubles, both zero until set.
 */
namespace DorlaBex.Shared.Models;

public class BrowserDimension
{
    public double Height { get; set; }
    public double Width { get; set; }
}

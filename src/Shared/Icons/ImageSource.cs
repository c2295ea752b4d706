namespace DorlaBex.Shared.Icons;

/// <summary>
/// The image of a menu item (Index.MenuItem.Image).
/// </summary>
public class ImageSource
{
}

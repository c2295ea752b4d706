/*
 * Implements IFileViewerWindow with the state of one file shown in a DevExpress DxWindow. It holds
 * the node id, the full name and its split name and extension parts, the loaded bytes with a flag
 * for whether they were loaded, the window reference and GUID, and the window position and size.
 */
using DorlaBex.Shared.Interfaces;

namespace DorlaBex.Shared.Models;

public class FileViewerWindowDoc:IFileViewerWindow
{
    public string HeaderCssClass { get; set; } = "";
    public string IdString { get; set; }
    public long NodeId { get; set; }
    public string Name { get; set; }
    public string DataFileExt { get; set; }
    public string DataFileExtPrecise { get; set; }
    public string DataFileNameWithoutExt { get; set; }
    public bool ContentAlreadyLoaded { get; set; } = false;
    /// <summary>
    /// FileContent has no initializer, so it is null until assigned, while ContentAlreadyLoaded
    /// starts false.
    /// </summary>
    public byte[] FileContent { get; set; }
    public DevExpress.Blazor.DxWindow WindowRef { get; set; }
    public Guid WindowGuid { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public bool IsManuallyModified { get; set; }
    public string TestCommentDoc { get; set; } = "";
    /// <summary>
    /// Content starts as an empty array, unlike FileContent, which is null until set.
    /// </summary>
    public byte[] Content { get; set; } = Array.Empty<byte>();
}

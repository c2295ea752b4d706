/*
 * Describes a file viewer window: node id, name, split file-extension fields and raw content
 * bytes, a loaded flag, a DevExpress window reference and Guid, integer position and size, and a
 * manual-modification flag.
 */
using System;
using DevExpress.Blazor;

namespace DorlaBex.Shared.Interfaces;

public interface IFileViewerWindow
{
    string IdString { get; set; }

    long NodeId { get; set; }

    string Name { get; set; }

    string HeaderCssClass { get; set; }

    string DataFileExt { get; set; }

    string DataFileExtPrecise { get; set; }

    string DataFileNameWithoutExt { get; set; }

    byte[] FileContent { get; set; }

    bool ContentAlreadyLoaded { get; set; }

    DxWindow WindowRef { get; set; }

    Guid WindowGuid { get; set; }

    int X { get; set; }

    int Y { get; set; }

    int Width { get; set; }

    int Height { get; set; }

    bool IsManuallyModified { get; set; }
}

namespace DorlaBex.Shared.Models;

/// <summary>
/// One release note on the updates page. Entries may leave out any list, so every list starts empty.
/// </summary>
public class UpdateEntry
{
    public string Title { get; set; } = "";
    public string Description { get; set; } = "";
    public List<string> Tags { get; set; } = [];
    public string Version { get; set; } = "";
    public DateTime ReleaseDate { get; set; }
    public List<string> Functionalities { get; set; } = [];
    public List<string> Improvements { get; set; } = [];
    public List<string> Fixes { get; set; } = [];
    public List<Ticket> Tickets { get; set; } = [];
    public List<EUpdateRef> References { get; set; } = [];
}

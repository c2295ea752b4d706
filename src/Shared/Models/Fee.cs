/*
 * Fee record with a number and project title, description and type texts; the strings default to
 * empty.
 */
namespace DorlaBex.Shared.Models;

public class Fee
{
    public int Number { get; set; }
    public string ProjectTitle { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
}

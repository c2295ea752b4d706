namespace DorlaBex.Models
{
    /// <summary>
    /// The screen size class a form lays itself out for.
    /// </summary>
    public enum SizeType
    {
        Small,
        Medium,
        Large
    }
}

namespace DorlaBex.Shared.Models
{
    /// <summary>
    /// A text block (Textbaustein) for the head or foot text of an offer.
    /// </summary>
    public class Snippet
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public string Text { get; set; }
    }
}

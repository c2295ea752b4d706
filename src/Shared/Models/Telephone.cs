/*
 * Phone entry; IsPrivate defaults to null, so an unset flag stays distinct from false.
 */
namespace DorlaBex.Shared.Models
{
    public class Telephone
    {
        public string Type { get; set; }
        public string Number { get; set; }
        public string Country { get; set; }
        public bool? IsPrivate { get; set; } = null;
        public string? Remarks { get; set; }
    }
}

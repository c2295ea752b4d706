/*
 * Flat row of project search data with no behavior; unlike ProjectListEntry, ccrootid is an int
 * here, and previewbasepath is typed object, so it accepts any value.
 */
namespace DorlaBex.Shared.Models
{
    public class SearchText
    {
        public int ccrootid { get; set; }
        public string roottype { get; set; }
        public string rootusage { get; set; }
        public string rootname { get; set; }
        public int serverlocationnumber { get; set; }
        public string idstring { get; set; }
        public string documentbasepath { get; set; }
        public object previewbasepath { get; set; }
        public string displayname { get; set; }
        public string searchfield { get; set; }
        public DateTime closedate { get; set; }
    }
}

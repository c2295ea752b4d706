/*
 * Plain property bag carrying token, session id, login and display names, language, and user and
 * plant ids; the first-name and surname fields are typed object and accept any value.
 */
namespace DorlaBex.Shared.Models
{
    public class PDM
    {
        public string token { get; set; }
        public string sessionId { get; set; }
        public string loginname { get; set; }
        public object userFirstNames { get; set; }
        public object userSurName { get; set; }
        public string language { get; set; }
        public string displayname { get; set; }
        public int userId { get; set; }
        public string plantName { get; set; }
        public int plantId { get; set; }
    }
}

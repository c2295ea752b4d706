/*
 * One flattened row that joins a contact, its role name and a postal address with country, town,
 * district, zip code, street and post office box.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection.Metadata;
using System.Security.Policy;


namespace pdmBusinessLogic.Views.Projects
{
    public class ProjectAdress
    {

        /// <summary>
        /// The key is the string singlekey, not ci_id or a_id, so the same contact or address id
        /// may occur in several rows.
        /// </summary>
        [Key]
        public string singlekey { get; set; }

        public long ci_id { get; set; }

        public string identitytypename { get; set; }

        public string ci_namestring { get; set; }

        public string ci_firstnames { get; set; }

        public string role_name { get; set; }

        public long a_id { get; set; }

        public string country_id { get; set; }

        public string country_name { get; set; }

        public long town_id { get; set; }

        public string town_name { get; set; }
 
        public string urbandistrict { get; set; }

        public string zipcode { get; set; }

        public string street { get; set; }

        public string extraline { get; set; }

        public string postofficebox { get; set; }

        public bool isprivate { get; set; }

          
    }
}

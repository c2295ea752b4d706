/*
 * One flattened row that joins a contact and its role name with a phone number, stored both in
 * parts and as ready-made display and fqtn strings.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection.Metadata;
using System.Security.Policy;


namespace pdmBusinessLogic.Views.Projects
{
    public class ProjectPhone
    {
        /// <summary>
        /// singlekey is the key, so ci_id and p_id may repeat across rows.
        /// </summary>
        [Key]
        public string singlekey { get; set; }

        public long ci_id { get; set; }

        public string identitytypename { get; set; }

        public string ci_namestring { get; set; }

        public string ci_firstnames { get; set; }

        public string role_name { get; set; }

        public long p_id { get; set; }
        public string country_id { get; set; }

        public string country_name { get; set; }

        public string contacttype { get; set; }
 
        /// <summary>
        /// No code here derives displaynumber or fqtn from the number parts.
        /// </summary>
        public string intareacode { get; set; }

        public string areacode { get; set; }

        public string mainnumber { get; set; }
 
        public string extension { get; set; }

        public string displaynumber { get; set; }

        public string fqtn { get; set; }

        public bool isprivate { get; set; }

        public string phoneremark { get; set; }

        /// <summary>
        /// The contact type name comes in two fields, one per language suffix.
        /// </summary>
        public string contacttype_name_de { get; set; }
        public string contacttype_name_en { get; set; }


    }
}

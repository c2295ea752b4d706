/*
 * One flattened row that joins a contact and its role name with an electronic contact entry, its
 * type, data and remark, and an invoice-address flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection.Metadata;
using System.Security.Policy;


namespace pdmBusinessLogic.Views.Projects
{
    public class ProjectEcontact
    {

        /// <summary>
        /// singlekey is the key, so ci_id and e_id may repeat across rows.
        /// </summary>
        [Key]
        public string singlekey { get; set; }

        public long ci_id { get; set; }

        public string identitytypename { get; set; }

        public string ci_namestring { get; set; }

        public string ci_firstnames { get; set; }

        public string role_name { get; set; }

        public long e_id { get; set; }

        public string country_id { get; set; }

        public string country_name { get; set; }

        public string contacttype { get; set; }

        public string contactdata { get; set; }

        public bool isprivate { get; set; }

        public string econtactremark { get; set; }

        public bool econtactisinvoiceaddress { get; set; }


    }
}

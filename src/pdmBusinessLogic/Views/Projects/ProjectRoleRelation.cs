/*
 * One role relation that links a source to a subject through a role definition, with the names and
 * keys of both sides and a ccproject value.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection.Metadata;
using System.Security.Policy;


namespace pdmBusinessLogic.Views.Projects
{
    public class ProjectRoleRelation
    {
        /// <summary>
        /// rolerel_id is the entity key, so src_id and subject_id may repeat across rows.
        /// </summary>
        [Key]
        public long rolerel_id { get; set; }

        public long src_id { get; set; }

        public string sourcename { get; set; }

        public string rolename { get; set; }

        public long subject_id { get; set; }

        public string subject_name { get; set; }

        public string subject_key { get; set; }
        public long roledef_id { get; set; }

        public string role_nametype { get; set; }

        public long ccproject { get; set; }

        public string idstring { get; set; }

    }
}

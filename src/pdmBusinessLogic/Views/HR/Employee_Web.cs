/*
 * Flat employee record with an identity type, an optional validity window, name fields, an
 * attributes string, and the linked location's id and name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection.Metadata;
using System.Security.Policy;

namespace pdmBusinessLogic.Views.HR
{
    public class Employee_Web
    {
        /// <summary>
        /// [Key] marks id as the entity key for consumers of data annotations.
        /// </summary>
        [Key]
        public long id { get; set; }

        public long identitytype { get; set; }

        public DateTime? validfrom { get; set; }
        public DateTime? validuntil { get; set; }

        public bool isvalid { get; set; }
        public string namestring { get; set; }
        public string firstnames { get; set; }
        public string displayname { get; set; }
        public string attributes { get; set; }

        public long location_id { get; set; }

        public string loc_namestring { get; set; }

    }
}

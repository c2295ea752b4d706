/*
 * Data shapes for one recorded time entry: the company and project it belongs to, the day, worked
 * hours and minutes fields, an optional description and an optional linked ticket.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DorlaBex.Shared.Models.Absence
{
    public class Company
    {
        [Required]
        public required string Name { get; set; }
        /// <summary>
        /// Each new Company gets a fresh random Id unless one is assigned, so two instances built
        /// with the same name still differ by Id.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Image { get; set; } = string.Empty;
    }

    public class Project
    {
        [Required]
        public required string Name { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
    }

    public class AbsenceEntry
    {
        public string? Id { get; set; }
        public required Company Company { get; set; }
        public required Project Project { get; set; }
        public required DateTime Date { get; set; }
        /// <summary>
        /// Members marked required must be set in the object initializer whenever an entry is
        /// created.
        /// </summary>
        public required int WorkedMinutes { get; set; }
        public required int WorkedHours { get; set; }
        public string? Description { get; set; }
        public bool IsMax { get; set; } = false;
        public AbsenceTicket? Ticket { get; set; }

        public class AbsenceTicket
        {
            public string Id { get; set; } = string.Empty;
            public string Title { get; set; } = string.Empty;
            public string Link { get; set; } = string.Empty;
        }
    }
}

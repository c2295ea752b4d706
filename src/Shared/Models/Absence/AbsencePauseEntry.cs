/*
 * Pause record whose hours and minutes must be given at creation; Date defaults to local time at
 * construction.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DorlaBex.Shared.Models.Absence
{
    public class AbsencePauseEntry
    {
        public string? Id { get; set; }
        public bool IsAdd { get; set; } = false;
        public required int PauseMinutes { get; set; }
        public required int PauseHours { get; set; }
        public string Title { get; set; } = string.Empty;
        public DateTime Date { get; set; } = DateTime.Now;
    }
}

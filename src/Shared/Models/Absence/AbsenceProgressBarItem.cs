/*
 * Holds a date with worked hours and minutes, both zero by default.
 */
using System;

namespace DorlaBex.Shared.Models.Absence
{
    public class AbsenceProgressBarItem
    {
        public DateTime Date { get; set; }
        public int WorkedHours { get; set; } = 0;
        public int WorkedMinutes { get; set; } = 0;
    }
}

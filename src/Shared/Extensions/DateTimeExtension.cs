/*
 * Moves a date back to the start of its week or month, at midnight.
 */
namespace DorlaBex.Shared.Extensions
{
    public static class DateTimeExtension
    {
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // Wednesday with a Monday start: (7+2)%7 = 2 days back; Sunday gives 6.
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(-1 * diff).Date;
        }

        public static DateTime StartOfMonth(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }
    }
}

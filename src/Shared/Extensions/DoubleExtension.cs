/*
 * Formats fractional hours as H:MM with zero-padded minutes, e.g. 1.125 becomes "1:07".
 */
namespace DorlaBex.Shared.Extensions
{
	public static class DoubleExtension
	{
		public static string ConvertToTimeString(this double value)
		{
			TimeSpan timeSpan = TimeSpan.FromHours(value);

			int minutes = timeSpan.Minutes;

			string minuteString = (minutes <= 9) ? $"0{minutes}" : $"{minutes}";

			return $"{timeSpan.Hours}:{minuteString}";
		}
	}
}

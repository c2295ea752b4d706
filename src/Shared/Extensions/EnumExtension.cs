/*
 * Lowercases an enum member's name, e.g. EColor.Primary becomes "primary".
 */
namespace DorlaBex.Shared.Extensions
{
	public static class EnumExtension
	{
		public static string ConvertToCssString<TEnum>(this TEnum enumVar) where TEnum : Enum
		{
			return enumVar.ToString().ToLower();
		}
	}
}

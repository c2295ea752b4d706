/*
 * Turns a bool into lowercase "true" or "false" for attributes.
 */
namespace DorlaBex.Shared.Extensions
{
    public static class BoolExtension
	{
		public static string ConvertToCssString(this bool value) => value.ToString().ToLower();
	}
}

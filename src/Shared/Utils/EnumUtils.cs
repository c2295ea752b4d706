/*
 * Turns a flags enum value into the numeric strings of the members it contains, for use as filter
 * criteria.
 */
namespace DorlaBex.Shared.Utils;

public class EnumUtils
{
    public static string[] GetFilterCriteriaFromEnum<T>(T options) where T : Enum
    {
        var flags = (T[])Enum.GetValues(typeof(T));
        int totalFlags = flags.Length;
        string[] selectedFlags = new string[totalFlags];
        int count = 0;
        
        // Zero-valued members are skipped, since HasFlag reports them for every
        // input.
        for (int i = 0; i < totalFlags; i++)
        {
            if (Convert.ToInt32(flags[i]) != 0 && options.HasFlag(flags[i]))
            {
                selectedFlags[count] = Convert.ToInt32(flags[i]).ToString();
                count++;
            }
        }
        
        // Resize trims unused slots; with members None=0, A=1, B=2, AB=3, input A|B yields "1",
        // "2", "3", since a combined member also passes HasFlag.
        Array.Resize(ref selectedFlags, count);
        
        return  selectedFlags;
    }
}

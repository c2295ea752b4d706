/*
 * Static helpers that build byte arrays from random letters or a given string and decode bytes
 * back to text.
 */
using System.Text;

namespace DorlaBex.Shared.Utils;

public class ByteArrayUtils
{
    public static byte[] FillByteArrayWithRandomData(int length)
    {
        byte[] byteArray = new byte[length];

        Random random = new Random();

        for (int i = 0; i < length; i++)
        {
            // Next(65, 121) yields 65 through 120; every index divisible by 9 is then overwritten
            // with 32, so length 10 gets spaces at 0 and 9.
            byteArray[i] = (byte)random.Next(65, 121);
            if (i % 9 == 0)
            {
                byteArray[i] = 32; 
            }
        }

        return byteArray;
    }

    public static byte[] FillByteArrayWithConstantString(string constantString)
    {
        // Non-ASCII characters become '?', so they do not survive a round trip.
        var byteArray = Encoding.ASCII.GetBytes(constantString);

        return byteArray;
    }
    
    public static string ConvertByteArrayToString(byte[] byteArray)
    {
        var result = Encoding.UTF8.GetString(byteArray);

        return result;
    }
}

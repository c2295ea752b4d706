/*
 * Lets JSON string properties accept numeric tokens as well as strings, and always writes them
 * back as strings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DorlaBex.Shared.Utils;

public class StringConverter: JsonConverter<string>
{
    public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
            if (reader.TokenType == JsonTokenType.Number)
            {
                // GetInt32 only takes integers in Int32 range, so 42 reads as "42" while 1.5
                // throws FormatException.
                return reader.GetInt32().ToString();
            }
            if (reader.TokenType == JsonTokenType.String)
            {
                return reader.GetString();
            }
            throw new JsonException();
    }

    public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value);
    }
}

// Stand-in plumbing: converts the value type of the date editors (DxCalendar<T>, DxDateEdit<T>) to and from
// DateTime (T may be DateTime, DateOnly, DateTimeOffset or their nullable forms). Written for the stand-in.
namespace DevExpress.Blazor.Internal;

internal static class DateValue<T>
{
    private static readonly Type Underlying = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

    public static DateTime? ToDateTime(T value) => value switch
    {
        DateTime dateTime => dateTime,
        DateOnly dateOnly => dateOnly.ToDateTime(TimeOnly.MinValue),
        DateTimeOffset offset => offset.DateTime,
        _ => null,
    };

    public static T FromDateTime(DateTime? value)
    {
        if (value == null) return default;
        if (Underlying == typeof(DateOnly)) return (T)(object)DateOnly.FromDateTime(value.Value);
        if (Underlying == typeof(DateTimeOffset)) return (T)(object)new DateTimeOffset(value.Value);
        return (T)(object)value.Value;
    }
}

// Stand-in for the data access that DevExpress' data components (grid, tree list, tree view, scheduler) do
// internally, written from the app's callers: they pass lists of their own classes and name fields as strings,
// sometimes nested ("Start.DateTime", "Location.DisplayName"). Internal helper, not part of the DevExpress surface.
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

namespace DevExpress.StandIn
{
    /// <summary>
    /// Reads and writes members of the app's objects by field name through reflection, where "A.B"
    /// walks nested members and dictionaries are read by key. Each (type, name) lookup is cached,
    /// and an exact-case public member is preferred over an ignore-case match. When Set writes, it
    /// creates missing intermediate objects that have a parameterless constructor. It also converts
    /// the value to the member's type, and if that conversion throws, the value is kept as it was.
    /// </summary>
    internal static class ValueReader
    {
        static readonly ConcurrentDictionary<(Type, string), MemberInfo> Members = new();

        /// <summary>Reads a field or property by name; "A.B" walks nested members. Unknown names give null.</summary>
        public static object Get(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
                return null;
            object current = item;
            foreach (string part in path.Split('.'))
            {
                if (current == null)
                    return null;
                current = GetOne(current, part.Trim());
            }
            return current;
        }

        /// <summary>Writes a field or property by name; "A.B" creates missing intermediate objects when it can.</summary>
        public static bool Set(object item, string path, object value)
        {
            if (item == null || string.IsNullOrEmpty(path))
                return false;
            string[] parts = path.Split('.');
            object current = item;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                object next = GetOne(current, parts[i]);
                if (next == null)
                {
                    MemberInfo member = Find(current.GetType(), parts[i]);
                    Type memberType = MemberType(member);
                    if (memberType == null || memberType.GetConstructor(Type.EmptyTypes) == null)
                        return false;
                    next = Activator.CreateInstance(memberType);
                    if (!SetOne(current, member, next))
                        return false;
                }
                current = next;
            }
            MemberInfo last = Find(current.GetType(), parts[^1]);
            if (current is IDictionary<string, object> dict)
            {
                dict[parts[^1]] = value;
                return true;
            }
            return last != null && SetOne(current, last, Convert(value, MemberType(last)));
        }

        public static Type MemberType(MemberInfo member) => member switch
        {
            PropertyInfo p => p.PropertyType,
            FieldInfo f => f.FieldType,
            _ => null
        };

        static object GetOne(object obj, string name)
        {
            if (obj is IDictionary<string, object> dict)
                return dict.TryGetValue(name, out object v) ? v : null;
            if (obj is IDictionary plain)
                return plain.Contains(name) ? plain[name] : null;
            return Find(obj.GetType(), name) switch
            {
                PropertyInfo p => p.GetValue(obj),
                FieldInfo f => f.GetValue(obj),
                _ => null
            };
        }

        static bool SetOne(object obj, MemberInfo member, object value)
        {
            switch (member)
            {
                case PropertyInfo p when p.CanWrite:
                    p.SetValue(obj, value);
                    return true;
                case FieldInfo f when !f.IsInitOnly:
                    f.SetValue(obj, value);
                    return true;
                default:
                    return false;
            }
        }

        static MemberInfo Find(Type type, string name) => Members.GetOrAdd((type, name), key =>
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            return (MemberInfo)key.Item1.GetProperty(key.Item2, flags)
                ?? (MemberInfo)key.Item1.GetField(key.Item2, flags)
                ?? (MemberInfo)key.Item1.GetProperty(key.Item2, flags | BindingFlags.IgnoreCase)
                ?? key.Item1.GetField(key.Item2, flags | BindingFlags.IgnoreCase);
        });

        /// <summary>Converts a value to the member's type where a plain conversion exists (string to DateTime, etc.).</summary>
        public static object Convert(object value, Type target)
        {
            if (target == null || value == null || target.IsInstanceOfType(value))
                return value;
            Type underlying = Nullable.GetUnderlyingType(target) ?? target;
            try
            {
                if (underlying == typeof(string))
                    return value is DateTime d ? d.ToString("s", CultureInfo.InvariantCulture) : System.Convert.ToString(value, CultureInfo.InvariantCulture);
                if (underlying == typeof(DateTimeOffset) && value is DateTime dt)
                    return new DateTimeOffset(dt);
                if (underlying == typeof(DateTime) && value is DateTimeOffset dto)
                    return dto.LocalDateTime;
                if (underlying.IsEnum)
                    return Enum.ToObject(underlying, value);
                return System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }
            catch
            {
                return value;
            }
        }

        /// <summary>The text a cell shows: the value formatted with the display format ("dd.MM.yyyy" or "{0:N2}").</summary>
        public static string Format(object value, string displayFormat)
        {
            if (value == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(displayFormat))
            {
                if (displayFormat.Contains("{0"))
                    return string.Format(CultureInfo.CurrentCulture, displayFormat, value);
                if (value is IFormattable formattable)
                    return formattable.ToString(displayFormat, CultureInfo.CurrentCulture);
            }
            return value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        /// <summary>Orders two cell values: nulls first, then by their natural order, else by text.</summary>
        public static int Compare(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable comparable)
                return comparable.CompareTo(b);
            if (IsNumber(a) && IsNumber(b))
                return System.Convert.ToDecimal(a).CompareTo(System.Convert.ToDecimal(b));
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        public static bool IsNumber(object value) => value is byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal;

        /// <summary>Values that compare equal for grouping and filtering (boxed numbers, strings).</summary>
        public sealed class KeyComparer : IEqualityComparer<object>
        {
            public static readonly KeyComparer Instance = new();
            public new bool Equals(object x, object y) => Compare(x, y) == 0 && (x == null) == (y == null);
            public int GetHashCode(object obj) => obj == null ? 0 : IsNumber(obj) ? System.Convert.ToDecimal(obj).GetHashCode() : obj.ToString().ToLowerInvariant().GetHashCode();
        }

        public static List<object> ToList(IEnumerable data)
        {
            var list = new List<object>();
            if (data == null || data is string)
                return list;
            foreach (object item in data)
                list.Add(item);
            return list;
        }

        /// <summary>Reads a date from what data sources hold: DateTime, DateTimeOffset, or an ISO/culture date string.</summary>
        public static DateTime? ToDateTime(object value) => value switch
        {
            null => null,
            DateTime d => d,
            DateTimeOffset o => o.LocalDateTime,
            string s when DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime d) => d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d,
            string s when DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime d) => d,
            _ => null
        };
    }
}

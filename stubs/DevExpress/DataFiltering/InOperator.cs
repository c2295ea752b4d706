// Stand-in for the DevExpress InOperator criteria class, written from the app's callers: the app builds
// "field is one of these values" criteria from a property name and values (and passes them nowhere yet).
// ToString gives the criteria text, e.g. [Status] In ('1', '2').
using System.Collections;
using System.Globalization;

namespace DevExpress.Data.Filtering
{
    public class InOperator
    {
        readonly string _propertyName;
        readonly List<object> _values;

        public InOperator(string propertyName, IEnumerable values)
        {
            _propertyName = propertyName;
            _values = values?.Cast<object>().ToList() ?? new List<object>();
        }

        public override string ToString() =>
            $"[{_propertyName}] In ({string.Join(", ", _values.Select(Literal))})";

        static string Literal(object value) => value switch
        {
            null => "null",
            string s => "'" + s.Replace("'", "''") + "'",
            DateTime d => "#" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#",
            bool b => b ? "True" : "False",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => "'" + value.ToString()?.Replace("'", "''") + "'"
        };
    }
}

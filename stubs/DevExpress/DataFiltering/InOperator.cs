// Stand-in for the DevExpress InOperator criteria class, written from the app's callers: the app builds
// "field is one of these values" criteria from a property name and values and hands them to IGrid.SetFilterCriteria.
// ToString gives the criteria text, e.g. [Status] In ('1', '2').
using System.Collections;
using System.Globalization;

namespace DevExpress.Data.Filtering
{
    public class InOperator
    {
        internal string PropertyName { get; }
        internal List<object> Values { get; }

        public InOperator(string propertyName, IEnumerable values)
        {
            PropertyName = propertyName;
            Values = values?.Cast<object>().ToList() ?? new List<object>();
        }

        public override string ToString() =>
            $"[{PropertyName}] In ({string.Join(", ", Values.Select(Literal))})";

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

/*
 * Keeps the items that pass every filter, and empty criteria keep all items. The null checks run
 * at once, while the filtering is deferred until enumeration.
 */
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Extensions
{
	public static class EnumerableExtensions
	{
		public static IEnumerable<T> FilterByCriteria<T>(this IEnumerable<T> source, IEnumerable<Filter<T>> criteria)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (criteria == null) throw new ArgumentNullException(nameof(criteria));

			return source.Where(item => criteria.All(predicate => predicate.FilterFunc.Invoke(item)));
		}
	}
}

/*
 * Static helpers for UI code: filtering, searching and sorting lists, mapping a task status to a
 * color, and pushing alerts, drawer options and navigation items into the subjects of three static
 * services. The service properties start as null! and must be assigned before any Invoke method
 * runs; otherwise the call throws NullReferenceException.
 */
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.Tasks;

namespace DorlaBex.Shared.Services;

public class UiService
{
    public static IAlertService AlertService { get; set; } = null!;
    public static DrawerService DrawerService { get; set; } = null!;
    public static NavigationService NavigationService { get; set; } = null!;

    /// <summary>
    /// Materialises FilterByCriteria's result into a new list, leaving the input list unchanged.
    /// </summary>
    public static List<T> Filter<T>(List<T> toFilterIn, List<Filter<T>> filters) => toFilterIn.FilterByCriteria(filters).ToList();

    /// <summary>
    /// A null or empty search text returns the same list instance, not a copy. Otherwise
    /// FindAllWithText picks the matches, with keepAll passed through.
    /// </summary>
    public static List<T> Search<T>(List<T> toSearchIn, string searchText, bool keepAll = false) =>
        string.IsNullOrEmpty(searchText)
            ? toSearchIn
            : toSearchIn.FindAllWithText(searchText, keepAll);

    /// <summary>
    /// Sorts in place, so the caller's list is reordered and nothing new is returned.
    /// </summary>
    public static void Sort<T>(List<T> toSort, Comparison<T> sortFunc) => toSort.Sort(sortFunc);

    /// <summary>
    /// Each known status maps to one color, for example InProgress to Warn; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static EColor GetColor(ETaskStatus status) =>
        status switch
        {
            ETaskStatus.NotStarted => EColor.Secondary,
            ETaskStatus.InProgress => EColor.Warn,
            ETaskStatus.InReview => EColor.Info,
            ETaskStatus.Done => EColor.Success,
            ETaskStatus.Aborted => EColor.Danger,
            _ => throw new ArgumentOutOfRangeException()
        };

    /// <summary>
    /// Each Invoke method calls Next on its service's subject, so the item reaches only the
    /// observers subscribed at that moment.
    /// </summary>
    public static void InvokeAlert(Alert alert) => AlertService.AlertSubject.Next(alert);
    public static void InvokeDrawer(DrawerOptions options) => DrawerService.DrawerSubject.Next(options);
    public static void InvokeNavigationItem(NavigationItem item) => NavigationService.NavigationItemChanged.Next(item);
}

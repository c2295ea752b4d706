/*
 * Named, checkable filter over items of T; each instance gets a fresh Guid, starts unchecked, and
 * FilterFunc may be null.
 */
namespace DorlaBex.Shared.Models;

public class Filter<T>
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Label { get; set; } = string.Empty;
    public bool IsChecked { get; set; } = false;
    public Func<T, bool>? FilterFunc { get; set; }
}

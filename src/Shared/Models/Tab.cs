/*
 * Abstract base for tabs: Type must be set at creation, and each instance gets a new Guid.
 */
using DorlaBex.Shared.Interfaces;

namespace DorlaBex.Shared.Models;

public abstract class Tab<T> : ITab<T>
{
    public required T Type { get; set; }
    public Guid TabId { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = "";
}

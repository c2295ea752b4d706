/*
 * Generic tab contract pairing a name with a type value of T.
 */
namespace DorlaBex.Shared.Interfaces;

public interface ITab<T>
{
    string Name { get; set; }

    T Type { get; set; }
}

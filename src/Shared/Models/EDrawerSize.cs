/*
 * Three drawer sizes: Small (0), Medium (1), Large (2).
 */
namespace DorlaBex.Shared.Models;

public enum EDrawerSize
{
    Small,
    Medium,
    Large
}

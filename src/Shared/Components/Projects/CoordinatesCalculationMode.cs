/*
 * Two layout modes for coordinates: Stacked (0) and SideBySide (1).
 */
namespace DorlaBex.Shared.Components.Projects;

public enum CoordinatesCalculationMode
{
    Stacked,
    SideBySide,
}

/*
 * Project tab kinds: Overview, Project, New, Search, ordinals 0 to 3.
 */
namespace DorlaBex.Shared.Enums;

public enum EProjectTabType
{
    Overview,
    Project,
    New,
    Search
}

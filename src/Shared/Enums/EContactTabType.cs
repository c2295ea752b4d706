/*
 * Contact tab kinds: Overview, Person, Company and New, ordinals 0 to 3.
 */
namespace DorlaBex.Shared.Enums;

public enum EContactTabType
{
    Overview,
    Person,
    Company,
    New
}

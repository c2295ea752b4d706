/*
 * Nine named update targets, AiSearch through Hr, with ordinals 0 to 8.
 */
namespace DorlaBex.Shared.Models;

public enum EUpdateRef
{
    AiSearch,
    Projects,
    Contacts,
    EMail,
    Calendar,
    Finance,
    Support,
    Tasks,
    Hr
}

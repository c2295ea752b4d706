/*
 * Eight global search categories, Projects (0) through Finance (7).
 */
namespace DorlaBex.Shared.Services;

public enum EGlobalSearchCategory
{
    Projects,
    HR,
    Tasks,
    Absence,
    Calendar,
    EMail,
    Addresses,
    Finance
}

/*
 * Same names as EGlobalSearchCategory behind a leading All, so each shared name is one higher:
 * Projects is 1 here, 0 there.
 */
namespace DorlaBex.Shared.Services;

public enum EGlobalSearchMode
{
    All,
    Projects,
    HR,
    Tasks,
    Absence,
    Calendar,
    EMail,
    Addresses,
    Finance
}

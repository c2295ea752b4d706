/*
 * Two identity values stored as long constants 5000 and 5001, not zero-based.
 */
namespace DorlaBex.Shared.Enums;

public enum EIdentityType : long
{
    male = 5000L,
    female = 5001L
}

/*
 * Eight color roles with ordinals 0 to 7, Primary first.
 */
namespace DorlaBex.Shared.Enums;

public enum EColor
{
    Primary,
    Secondary,
    Success,
    Danger,
    Warn,
    Info,
    Light,
    Dark
}

/*
 * Drawer sides: Left (0) and Right (1).
 */
namespace DorlaBex.Shared.Enums;

public enum EDrawerPosition
{
    Left,
    Right
}

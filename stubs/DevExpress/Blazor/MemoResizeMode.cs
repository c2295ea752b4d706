// Stand-in for the DevExpress MemoResizeMode enum, written from the app's callers.
// 0 (no named value, the default) means the memo cannot be resized; Vertical lets the user resize its height.
namespace DevExpress.Blazor;

public enum MemoResizeMode
{
    Vertical = 1
}

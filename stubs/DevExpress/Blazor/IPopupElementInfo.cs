// Stand-in for the DevExpress IPopupElementInfo interface: the context of DxPopup's and DxWindow's
// header/body/footer templates. Written from the app's callers, which never read a member of it.
namespace DevExpress.Blazor;

public interface IPopupElementInfo
{
}

/// <summary>The template context handed out by the stand-in popup and window.</summary>
internal sealed class PopupElementInfo : IPopupElementInfo
{
    public static readonly PopupElementInfo Instance = new();
}

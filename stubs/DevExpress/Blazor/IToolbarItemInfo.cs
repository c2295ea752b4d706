// Stand-in for the DevExpress IToolbarItemInfo interface: the context of DxToolbarItem.ChildContent.
// Written from the app's callers, which never read a member of it.
namespace DevExpress.Blazor;

public interface IToolbarItemInfo
{
}

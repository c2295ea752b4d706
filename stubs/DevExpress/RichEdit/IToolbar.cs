// Stand-in for the DevExpress IToolbar interface (DevExpress.Blazor.Office), written from the app's callers: the
// app only takes it as a parameter (toolbar customization handlers) and passes it on, reading no member.
namespace DevExpress.Blazor.Office
{
    public interface IToolbar
    {
    }
}

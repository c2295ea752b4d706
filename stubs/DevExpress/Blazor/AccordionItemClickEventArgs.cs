// Stand-in for the DevExpress AccordionItemClickEventArgs, written from the app's callers, which use it only
// as the parameter type of handlers that are never bound to an accordion and read no member of it.
namespace DevExpress.Blazor;

public class AccordionItemClickEventArgs : EventArgs
{
}

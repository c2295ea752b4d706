// Stand-in for the DevExpress AccordionExpandButtonDisplayMode enum, written from the app's callers.
// 0 (no named value, the default) shows the expand button after the text; Start shows it before.
namespace DevExpress.Blazor;

public enum AccordionExpandButtonDisplayMode
{
    Start = 1
}

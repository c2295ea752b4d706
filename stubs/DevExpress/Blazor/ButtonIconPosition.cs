// Stand-in for the DevExpress ButtonIconPosition enum, written from the app's callers.
// Left and Start are spellings the app uses besides BeforeText; all three put the icon before the text.
namespace DevExpress.Blazor;

public enum ButtonIconPosition
{
    BeforeText = 0,
    Left = BeforeText,
    Start = BeforeText
}

// Stand-in for the DevExpress SpellCheckOptions type (the lambda parameter of AddSpellCheck in Program.cs).
// Written from the app's callers; the app sets no option, so the class has no members.
namespace DevExpress.Blazor.RichEdit.SpellCheck;

public class SpellCheckOptions
{
}

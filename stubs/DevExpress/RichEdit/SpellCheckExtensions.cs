// Stand-in for DevExpress' AddSpellCheck registration (DevExpress.Blazor.RichEdit.SpellCheck),
// written from the app's caller (Program.cs: AddDevExpressBlazor(...).AddSpellCheck(options => { })).
using DevExpress.Blazor;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.Blazor.RichEdit.SpellCheck;

public static class SpellCheckExtensions
{
    /// <summary>Registers the spell-check options so spell-checking editors can find them.</summary>
    public static IDevExpressBlazorBuilder AddSpellCheck(this IDevExpressBlazorBuilder builder, Action<SpellCheckOptions> configure)
    {
        var options = new SpellCheckOptions();
        configure?.Invoke(options);
        builder.Services.AddSingleton(options);
        return builder;
    }
}

/*
 * Checks the spelling of a text area's content. CheckText sends Text to the injected spell checker
 * service with the German culture code de-DE and stores the returned list of findings in Response.
 */
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Interfaces;
using static DorlaBex.Shared.Services.LanguageTool;

namespace DorlaBex.Shared.Components;

public partial class SpellCheckTextArea
{
    [Inject] public ISpellCheckerService SpellCheckerService { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public RenderFragment Buttons { get; set; }
    private List<CheckResponse> Response { get; set; }

    public async Task CheckText()
    {
        // The null-coalescing turns a missing Text into an empty string before the call.
        Response = await SpellCheckerService.CheckText(Text ?? "", "de-DE");

        // The response is serialized as JSON to the console.
        Console.WriteLine(JsonConvert.SerializeObject(Response));
    }
}

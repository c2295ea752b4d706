/*
 * Checks the spelling of an input's text. CheckText sends the current Text to the injected spell
 * checker service for German (de-DE) and keeps the returned findings in Response.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Interfaces;
using static DorlaBex.Shared.Services.LanguageTool;

namespace DorlaBex.Shared.Components;

public partial class SpellCheckInput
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
        // A null Text is sent as an empty string, so the service always receives a non-null value.
        Response = await SpellCheckerService.CheckText(Text ?? "", "de-DE");

        // The results are written to the console as JSON.
        Console.WriteLine(JsonConvert.SerializeObject(Response));
    }
}

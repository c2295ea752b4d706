/*
 * Provides a picker over a fixed list of five text snippets and reports the user's choice to the
 * parent component. The selection is exposed as a SelectedSnippet parameter with a matching
 * SelectedSnippetChanged callback. The list is built once, in OnInitializedAsync.
 */
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components;

public partial class SelectTextSnippet
{
    /// <summary>
    /// This is null until OnInitializedAsync assigns it, so any read before initialization sees
    /// null rather than an empty list.
    /// </summary>
    private List<Snippet> snippets;

    [Parameter] public Snippet SelectedSnippet { get; set; }
    [Parameter] public EventCallback<Snippet> SelectedSnippetChanged { get; set; }

    /// <summary>
    /// This only passes the chosen snippet to the parent and does not set SelectedSnippet itself.
    /// The new value arrives when the parent re-renders this component.
    /// </summary>
    private async Task ValueChanged(Snippet choosensnippet)
    {
        await SelectedSnippetChanged.InvokeAsync(choosensnippet);
    }

    /// <summary>
    /// Nothing here is awaited, so the method finishes synchronously.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The capacity of 5 matches the five entries. Their Ids run from 1 to 5 with no
        // duplicates.
        snippets = new List<Snippet>(5)
        {
            new Snippet()
            {
                Id = 1,
                Title = "Streng_1",
                Category = "Rot 1",
                Text =
                    "Textsnippet 1. In diesem Angebot gelten die Regeln von TextSnippet_1. \nDas bedeutet, dass TextSnippet_1 und TextSnippet_1 nur TextSnippet_1 wirklich zählt. \n\nAlle anderen Regeln werden  n i c h t   berücksichtigt bzw. sind irrelevant. \n\nWeitere Absätze können hier noch folgen oder dazu geschrieben werden. \nIn jedem Angebot befindet sich eine Kopie des jeweiligen Textbausteins.",
            },
            new Snippet()
            {
                Id = 2, Title = "Streng_2", Category = "Rot 2",
                Text =
                    "Textsnippet 2. In diesem Angebot gelten die Regeln von TextSnippet_2. \nTextSnippet_2 und TextSnippet_2 und TextSnippet_2 und TextSnippet_2",
            },
            new Snippet()
            {
                Id = 3,
                Title = "Mittel_1",
                Category = "Orange 1",
                Text = "Textsnippet 3. In diesem Angebot gelten die Regeln von TextSnippet_3. \nTextSnippet_3 und TextSnippet_3",
            },
            new Snippet() { Id = 4, Title = "Kulant_1", Category = "Grün 1", Text = "Textsnippet 4. iniwert aus der Liste" },
            new Snippet()
            {
                Id = 5,
                Title = "Kulant_2",
                Category = "Grün 2",
                Text =
                    "Textsnippet 5. In diesem Angebot gelten die Regeln von TextSnippet_5. \n TextSnippet_5 und TextSnippet_5. \n\nWeitere Absätze können hier noch folgen oder dazu geschrieben werden. \nIn jedem Angebot befindet sich eine Kopie des jeweiligen Textbausteins.",
            }
        };
    }
}

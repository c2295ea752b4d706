/*
 * Spell-check contract returning a list of CheckResponse for given text; language defaults to
 * de-DE.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using static DorlaBex.Shared.Services.LanguageTool;

namespace DorlaBex.Shared.Interfaces;

public interface ISpellCheckerService
{
    Task<List<CheckResponse>> CheckText(string text, string language = "de-DE");
}

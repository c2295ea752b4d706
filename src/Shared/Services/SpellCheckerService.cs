/*
 * Checks text with a spell-check HTTP service and reduces the reply to offsets, lengths and
 * replacement strings. CheckText puts the escaped text and language into a GET query, Newtonsoft
 * deserializes the JSON into the nested LanguageTool classes, and ConvertToCheckResponse keeps one
 * entry per match. The nested property names must match the reply's JSON names, which Newtonsoft
 * compares ignoring case.
 */
using Newtonsoft.Json;
using DorlaBex.Shared.Interfaces;
// ReSharper disable InconsistentNaming

namespace DorlaBex.Shared.Services;
#pragma warning disable CS8618
/// <summary>
/// Only nests the classes that mirror the reply; Response is the root that CheckText deserializes.
/// </summary>
public class LanguageTool
{
    public class Response
    {
        public Software software { get; set; }
        public Warnings warnings { get; set; }
        public Language language { get; set; }
        public List<Match> matches { get; set; }
        public IEnumerable<IEnumerable<int>> sentenceRanges { get; set; }
        public List<ExtendedSentenceRange> extendedSentenceRanges { get; set; }
    }

    public class Software
    {
        public string name { get; set; }
        public string version { get; set; }
        public string buildDate { get; set; }
        public string apiVersion { get; set; }
        public bool premium { get; set; }
        public string premiumHint { get; set; }
        public string status { get; set; }
    }

    public class Warnings
    {
        public bool incompleteResults { get; set; }
    }

    public class Language
    {
        public string name { get; set; }
        public string code { get; set; }
        public DetectedLanguage detectedLanguage { get; set; }

        public class DetectedLanguage
        {
            public string name { get; set; }
            public string code { get; set; }
            public double confidence { get; set; }
            public string source { get; set; }
        }
    }

    public class Match
    {
        public string message { get; set; }
        public string shortMessage { get; set; }
        public List<Replacement> replacements { get; set; }
        public int offset { get; set; }
        public int length { get; set; }
        public Context context { get; set; }
        public string sentence { get; set; }
        public Type type { get; set; }
        public Rule rule { get; set; }
        public string ignoreForIncompleteSentence { get; set; }
        public int contextForSureMatch { get; set; }

#pragma warning disable CS8618
        public class Replacement
        {
            public string value { get; set; }
            public string shortDescription { get; set; } = null;
        }

        public class Context
        {
            public string text { get; set; }
            public int offset { get; set; }
            public int length { get; set; }
        }

        public class Type
        {
            public string typeName { get; set; }
        }

        public class Rule
        {
            public string id { get; set; }
            public string description { get; set; }
            public string issueType { get; set; }
            public Category category { get; set; }

            public class Category
            {
                public string id { get; set; }
                public string name { get; set; }
            }
        }
    }

    public class ExtendedSentenceRange
    {
        public int from { get; set; }
        public int to { get; set; }
        public List<DetectedLanguage> detectedLanguages { get; set; }

        public class DetectedLanguage
        {
            public string language { get; set; }
            public double rate { get; set; }
        }
    }

    /// <summary>
    /// Reduced per-match result returned to callers: the match's offset and length plus only the
    /// value of each replacement.
    /// </summary>
    public class CheckResponse
    {
        public List<string> replacements { get; set; }
        public int offset { get; set; }
        public int length { get; set; }
    }
}
public class SpellCheckerService : ISpellCheckerService
{
    /// <summary>
    /// Supplied by the caller, which owns its lifetime; this class never disposes it.
    /// </summary>
    private readonly HttpClient _httpClient;

    public SpellCheckerService(HttpClient httpClient) => _httpClient = httpClient;

    /// <summary>
    /// Null text or language becomes empty before escaping, and Uri.EscapeDataString turns for
    /// example "a b&amp;c" into "a%20b%26c" so it cannot break the query. GetStringAsync throws on
    /// a non-success status; a reply that deserializes to null or has no matches yields an empty
    /// list.
    /// </summary>
    public async Task<List<LanguageTool.CheckResponse>> CheckText(string text,string language = "de-DE")
    {
        var response = await _httpClient.GetStringAsync("https://spellcheck.example/v2/check?text="+Uri.EscapeDataString(text ?? string.Empty)+ "&language="+Uri.EscapeDataString(language ?? string.Empty));
        var responseJson = JsonConvert.DeserializeObject<LanguageTool.Response>(response);
        List<LanguageTool.Match> matches = responseJson?.matches;

        return ConvertToCheckResponse(matches ?? new List<LanguageTool.Match>());
    }

    /// <summary>
    /// Keeps match order; for example offset 4, length 3 with replacement values "the" and "then"
    /// becomes one entry with offset 4, length 3 and ["the", "then"]. A match whose replacements
    /// list is null makes Select throw.
    /// </summary>
    private static List<LanguageTool.CheckResponse> ConvertToCheckResponse(List<LanguageTool.Match> matches)
    {
        // Convert the list of matches to a list of check responses
        return matches.Select(match => new LanguageTool.CheckResponse()
        {
            length = match.length,
            offset = match.offset,
            replacements = match.replacements.Select(r => r.value).ToList(),
        }).ToList();
    }
}

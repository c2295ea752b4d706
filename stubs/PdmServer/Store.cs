// Stand-in for the PDM API's and the mail service's storage: in-memory tables loaded from data/*.json.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace PdmServer;

public class Store(string dataFolder)
{
    private readonly ConcurrentDictionary<string, JsonArray> _tables = new();
    private readonly ConcurrentDictionary<string, JsonObject> _tokens = new();

    /// <summary>The rows of data/{name}.json, loaded on first use and kept (and changed) in memory.</summary>
    public JsonArray Table(string name) =>
        _tables.GetOrAdd(name, n => JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, n + ".json")))!.AsArray());

    public string IssueToken(JsonObject user)
    {
        var token = Guid.NewGuid().ToString("N");
        _tokens[token] = user;
        return token;
    }

    public JsonObject? UserForToken(string? token) =>
        token != null && _tokens.TryGetValue(token, out var user) ? user : null;

    public void RevokeToken(string token) => _tokens.TryRemove(token, out _);
}

// Stand-in for the PDM API: the contact endpoints, answered from data/*.json; and for the geocoder
// (Nominatim's "search"), answered from the small place table data/places.json.
using System.Text.Json.Nodes;

namespace PdmServer;

public static class ContactEndpoints
{
    public static void Map(WebApplication app, RouteGroupBuilder pdm, Store store)
    {
        // All addresses, read by the contact lists through GetDataFromWebApiWithParams (OData shape).
        pdm.MapGet("/project/addresses", () => StubServer.OData(store.Table("addresses")));

        // The contact's phones / e-contacts (header ci_id) and the role relations it is the source of
        // (header src_id), read through GetDataFromWebApi (bare array).
        pdm.MapGet("/project/phones", (HttpRequest request) => Rows(store, "phones", "ci_id", request.Headers["ci_id"]));
        pdm.MapGet("/project/econtacts", (HttpRequest request) => Rows(store, "econtacts", "ci_id", request.Headers["ci_id"]));
        pdm.MapGet("/project/rolerelationsforsource", (HttpRequest request) => Rows(store, "rolerelations", "src_id", request.Headers["src_id"]));

        // Geocoding as Nominatim answers it: a JSON array of matches with lat/lon as strings, empty
        // when no place fits. A place fits when the query holds its "postcode town".
        app.MapGet("/geocoding/search", (string? q) =>
        {
            var matches = store.Table("places")
                .Where(p => q != null && q.Contains((string)p!["postcode"]! + " " + (string)p!["town"]!, StringComparison.OrdinalIgnoreCase))
                .Select(p => (JsonNode)new JsonObject
                {
                    ["lat"] = (string?)p!["lat"],
                    ["lon"] = (string?)p!["lon"],
                    ["display_name"] = (string?)p!["postcode"] + " " + (string?)p!["town"],
                })
                .ToArray();
            return Results.Json(new JsonArray(matches));
        });
    }

    private static IResult Rows(Store store, string table, string field, string? id) =>
        Results.Json(new JsonArray(store.Table(table)
            .Where(r => long.TryParse(id, out var value) && (long)r![field]! == value)
            .Select(r => r!.DeepClone())
            .ToArray()));
}

// Stand-in for the PDM API: the hr endpoints, answered from data/*.json.
using System.Text.Json.Nodes;

namespace PdmServer;

public static class HrEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
        // The employees as a bare array; header validonly "True" leaves out those no longer valid.
        pdm.MapGet("/hr/employees", (HttpRequest request) =>
        {
            bool validOnly = bool.TryParse(request.Headers["validonly"], out var value) && value;
            return Results.Json(new JsonArray(store.Table("employees")
                .Where(e => !validOnly || (bool)e!["isvalid"]!)
                .Select(e => e!.DeepClone())
                .ToArray()));
        });
    }
}

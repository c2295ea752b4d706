// Stand-in for the PDM API: the project endpoints, answered from data/*.json.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PdmServer;

public static class ProjectEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
        // Projects whose name, id, root name or search field contain the text (all without one).
        pdm.MapGet("/project/searchtext", (string? searchtext) =>
            StubServer.OData(store.Table("projects").Where(p => string.IsNullOrEmpty(searchtext)
                || new[] { "displayname", "idstring", "rootname", "searchfield" }.Any(f =>
                    ((string?)p![f])?.Contains(searchtext, StringComparison.OrdinalIgnoreCase) == true))));

        // The projects named in a comma-separated list of id strings.
        pdm.MapGet("/project/projects", (string? idstring) =>
        {
            var ids = (idstring ?? "").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            return StubServer.OData(store.Table("projects").Where(p => ids.Contains((string?)p!["idstring"])));
        });

        // The stored parameters of one user and kind, filtered by "$filter=title eq '...'".
        pdm.MapGet("/parameters/stashuserparameters", (HttpRequest request) =>
        {
            string? kind = request.Query["kind"], user = request.Query["user"];
            var title = Regex.Match(request.Query["$filter"].ToString(), @"title\s+eq\s+'((?:[^']|'')*)'");
            return StubServer.OData(store.Table("stashuserparameters").Where(s =>
                (string?)s!["kind"] == kind && (string?)s["user"] == user
                && (!title.Success || (string?)s["title"] == title.Groups[1].Value.Replace("''", "'"))));
        });

        // All nodes of one project root; "$select" names the fields, "IgnoreTrashcan=true" leaves
        // the wastebasket out, "$count=true" adds the count.
        pdm.MapGet("/project/allnodesforccrootneo", (HttpRequest request) =>
        {
            long.TryParse(request.Query["ccroot"], out long ccroot);
            bool ignoreTrashcan = string.Equals(request.Query["IgnoreTrashcan"], "true", StringComparison.OrdinalIgnoreCase);
            var select = request.Query["$select"].ToString().Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            var nodes = store.Table("projectnodes")
                .Where(n => (long)n!["ccroot"]! == ccroot && !(ignoreTrashcan && (int)n["ccnodetypeid"]! == 1200))
                .Select(n => select.Length == 0 ? n!.DeepClone()
                    : new JsonObject(select.Where(f => n!.AsObject().ContainsKey(f))
                        .Select(f => KeyValuePair.Create(f, n![f]?.DeepClone()))))
                .ToList();
            var reply = new JsonObject { ["value"] = new JsonArray(nodes.ToArray()) };
            if (string.Equals(request.Query["$count"], "true", StringComparison.OrdinalIgnoreCase))
                reply["@odata.count"] = nodes.Count;
            return Results.Json(reply);
        });

        // The bytes of one file node of a project, from data/files.
        pdm.MapGet("/odata/documentDownload(project='{project}',nodeid={nodeid})", (string project, long nodeid) =>
        {
            var root = store.Table("projects").FirstOrDefault(p => (string?)p!["idstring"] == project);
            var node = root == null ? null : store.Table("projectnodes").FirstOrDefault(n =>
                (long)n!["ccroot"]! == (long)root["ccrootid"]! && (long)n["nodeid"]! == nodeid && n["file"] != null);
            if (node == null) return Results.NotFound();
            var file = (string)node["file"]!;
            var contentType = Path.GetExtension(file) switch
            {
                ".pdf" => "application/pdf",
                ".png" => "image/png",
                ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                _ => "application/octet-stream"
            };
            return Results.File(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "files", file)), contentType, file);
        });
    }
}

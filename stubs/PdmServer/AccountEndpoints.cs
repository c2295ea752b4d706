// Stand-in for the PDM API: log-in, token check and the user administration calls.
using System.Text.Json.Nodes;

namespace PdmServer;

public static class AccountEndpoints
{
    public static void Map(WebApplication app, RouteGroupBuilder pdm, Store store)
    {
        // Checks user name (or e-mail) and password and answers the session data with a fresh token.
        app.MapPost("/login", (JsonObject credentials) =>
        {
            var name = (string?)credentials["username"];
            var user = store.Table("users").FirstOrDefault(u =>
                (string.Equals((string?)u!["loginname"], name, StringComparison.OrdinalIgnoreCase)
                 || string.Equals((string?)u!["email"], name, StringComparison.OrdinalIgnoreCase))
                && (string?)u!["password"] == (string?)credentials["password"])?.AsObject();
            if (user == null)
                return Results.Json(new JsonObject { ["message"] = "Username or password is incorrect" }, statusCode: 400);
            var session = Public(user);
            session["token"] = store.IssueToken(user);
            session["sessionId"] = Guid.NewGuid().ToString();
            return Results.Json(session);
        });

        pdm.MapGet("/login/validate", () => Results.Ok());
        pdm.MapPost("/logout", (HttpRequest request) => store.RevokeToken(request.Headers["token"]!));

        pdm.MapGet("/users", () => Results.Json(new JsonArray(store.Table("users").Select(u => (JsonNode)Public(u!.AsObject())).ToArray())));
        pdm.MapGet("/users/{id:int}", (int id) => Find(store, id) is { } user ? Results.Json(Public(user)) : Results.NotFound());
        pdm.MapPost("/users/register", (JsonObject model) =>
        {
            var users = store.Table("users");
            if (users.Any(u => (string?)u!["loginname"] == (string?)model["username"]))
                return Results.Json(new JsonObject { ["message"] = "Username is already taken" }, statusCode: 400);
            users.Add(new JsonObject
            {
                ["userId"] = users.Max(u => (int)u!["userId"]!) + 1,
                ["loginname"] = (string?)model["username"],
                ["password"] = (string?)model["password"],
                ["userFirstNames"] = (string?)model["firstName"],
                ["userSurName"] = (string?)model["lastName"],
            });
            return Results.Ok();
        });
        pdm.MapPut("/users/{id:int}", (int id, JsonObject model) =>
        {
            if (Find(store, id) is not { } user) return Results.NotFound();
            user["loginname"] = (string?)model["username"] ?? (string?)user["loginname"];
            user["userFirstNames"] = (string?)model["firstName"] ?? (string?)user["userFirstNames"];
            user["userSurName"] = (string?)model["lastName"] ?? (string?)user["userSurName"];
            if (!string.IsNullOrEmpty((string?)model["password"])) user["password"] = (string?)model["password"];
            return Results.Ok();
        });
        pdm.MapDelete("/users/{id:int}", (int id) =>
            Find(store, id) is { } user && store.Table("users").Remove(user) ? Results.Ok() : Results.NotFound());
    }

    private static JsonObject? Find(Store store, int id) =>
        store.Table("users").FirstOrDefault(u => (int)u!["userId"]! == id)?.AsObject();

    /// <summary>The user without the password.</summary>
    private static JsonObject Public(JsonObject user)
    {
        var copy = user.DeepClone().AsObject();
        copy.Remove("password");
        return copy;
    }
}

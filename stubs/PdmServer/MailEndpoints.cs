// Stand-in for the mail/calendar service: its login, accounts, folders, mails, calendars and events.
// It speaks the service's protocol: camelCase request bodies, PascalCase replies, lists as
// {"value":[...]}, failures as {"error":{"code","message"}}. Its admin tokens are its own, not the PDM's.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PdmServer;

public static class MailEndpoints
{
    /// <summary>The Monday of the week the events in data/calendarevents.json are written for.</summary>
    private static readonly DateTime EventsWeek = new(2026, 1, 5);

    public static void Map(WebApplication app, Store store)
    {
        var sessions = new ConcurrentDictionary<string, string>();   // admin token -> admin Id
        var eventsMoved = false;

        // Checks the admin login and answers a fresh token of this service with the admin's Id.
        app.MapPost("/api/login", (JsonObject login) =>
        {
            var admin = store.Table("mailadmins").FirstOrDefault(a =>
                (string?)a!["LoginName"] == (string?)login["loginName"] && (string?)a!["Password"] == (string?)login["password"]);
            if (admin == null)
                return Error("Unauthorized", "Login name or password is incorrect", 401);
            var token = Guid.NewGuid().ToString("N");
            sessions[token] = (string)admin["Id"]!;
            return Results.Json(new JsonObject { ["Token"] = token, ["Id"] = (string)admin["Id"]! });
        });

        // Creates (or renews) the owner's account for a mailbox and checks the mailbox password;
        // an account whose password was wrong is kept, but the mailbox refuses every read through it.
        IResult CreateAccount(HttpRequest request, JsonObject description, string type)
        {
            if (AdminId(request) is not { } adminId)
                return Error("Unauthorized", "Missing or invalid token", 401);
            var owner = (string?)description["ownerId"];
            var user = (string?)description["userName"];
            if (owner != adminId + ";UNASSIGNED_ID" || string.IsNullOrEmpty(user))
                return Error("BadRequest", "Owner or user name is missing", 400);
            var mailbox = store.Table("mailboxes").FirstOrDefault(m =>
                string.Equals((string?)m!["Address"], user, StringComparison.OrdinalIgnoreCase));
            var accounts = store.Table("mailaccounts");
            var account = accounts.FirstOrDefault(a => (string?)a!["OwnerId"] == owner && (string?)a!["Type"] == type
                && string.Equals((string?)a!["UserName"], user, StringComparison.OrdinalIgnoreCase))?.AsObject();
            if (account == null)
            {
                account = new JsonObject { ["Id"] = Guid.NewGuid().ToString(), ["OwnerId"] = owner, ["UserName"] = user, ["Type"] = type };
                accounts.Add(account);
            }
            account["Mailbox"] = (string?)mailbox?["Address"];
            account["PasswordValid"] = mailbox != null && (string?)mailbox["Password"] == (string?)description["password"];
            return Results.Json(new JsonObject { ["Id"] = (string)account["Id"]! });
        }
        app.MapPost("/odata/MailAccounts", (HttpRequest request, JsonObject description) => CreateAccount(request, description, "Mail"));
        app.MapPost("/odata/CalendarAccounts", (HttpRequest request, JsonObject description) => CreateAccount(request, description, "Calendar"));

        // The flat folder list of the account's mailbox; without recursive=true only the top level.
        app.MapGet("/odata/Folders", (HttpRequest request) =>
        {
            var (mailbox, error) = Mailbox(request);
            if (error != null) return error;
            var recursive = request.Query["recursive"] == "true";
            var folders = store.Table("mailfolders").Where(f => (string?)f!["Mailbox"] == mailbox
                && (recursive || string.IsNullOrEmpty((string?)f!["ParentId"])));
            return List(request, folders.Select(f => Without(f!, "Mailbox")));
        });

        // The mails of the account's mailbox, or of one of its folders (parentFolder).
        app.MapGet("/odata/Mails", (HttpRequest request) =>
        {
            var (mailbox, error) = Mailbox(request);
            if (error != null) return error;
            var folderIds = store.Table("mailfolders").Where(f => (string?)f!["Mailbox"] == mailbox).Select(f => (string?)f!["Id"]).ToList();
            string? parentFolder = request.Query["parentFolder"];
            if (parentFolder != null && !folderIds.Contains(parentFolder))
                return Error("NotFound", $"Folder '{parentFolder}' not found", 404);
            var mails = store.Table("mails").Where(m => parentFolder == null
                ? folderIds.Contains((string?)m!["ParentFolderId"])
                : (string?)m!["ParentFolderId"] == parentFolder);
            return List(request, mails);
        });

        // The calendars of the account's mailbox.
        app.MapGet("/odata/Calendars", (HttpRequest request) =>
        {
            var (mailbox, error) = Mailbox(request);
            if (error != null) return error;
            return List(request, store.Table("calendars").Where(c => (string?)c!["Mailbox"] == mailbox).Select(c => Without(c!, "Mailbox")));
        });

        // The events of one calendar (calendarId) or of all the mailbox's calendars, kept by $filter,
        // e.g. "Start/DateTime ge '2026-01-05T00:00:00.0000000Z' and End/DateTime le '...'".
        app.MapGet("/odata/CalendarEvents", (HttpRequest request) =>
        {
            var (mailbox, error) = Mailbox(request);
            if (error != null) return error;
            var calendarIds = store.Table("calendars").Where(c => (string?)c!["Mailbox"] == mailbox).Select(c => (string?)c!["Id"]).ToList();
            string? calendarId = request.Query["calendarId"];
            if (!string.IsNullOrEmpty(calendarId))
            {
                if (!calendarIds.Contains(calendarId))
                    return Error("NotFound", $"Calendar '{calendarId}' not found", 404);
                calendarIds = [calendarId];
            }
            List<Func<JsonNode, bool>> conditions;
            try { conditions = ParseFilter(request.Query["$filter"]); }
            catch (FormatException e) { return Error("BadRequest", e.Message, 400); }
            var events = Events().Where(e => calendarIds.Contains((string?)e!["CalendarId"]) && conditions.All(c => c(e!)));
            return List(request, events.Select(e => Without(e!, "CalendarId")));
        });

        // The token's admin Id, or null.
        string? AdminId(HttpRequest request) =>
            request.Headers["token"].ToString() is { Length: > 0 } token && sessions.TryGetValue(token, out var id) ? id : null;

        // The mailbox behind accountId (an account of the token's admin), or the error to answer.
        (string? mailbox, IResult? error) Mailbox(HttpRequest request)
        {
            if (AdminId(request) is not { } adminId)
                return (null, Error("Unauthorized", "Missing or invalid token", 401));
            var account = store.Table("mailaccounts").FirstOrDefault(a => (string?)a!["Id"] == request.Query["accountId"]
                && (string?)a!["OwnerId"] == adminId + ";UNASSIGNED_ID" && request.Query["userId"] == adminId);
            if (account == null)
                return (null, Error("NotFound", "Unknown account", 404));
            if ((bool?)account["PasswordValid"] != true)
                return (null, Error("AuthenticationFailed", $"The mailbox '{account["UserName"]}' refused the user name or password", 401));
            return ((string)account["Mailbox"]!, null);
        }

        // The events, moved once by whole weeks so that the week they are written for is the current one.
        JsonArray Events()
        {
            var events = store.Table("calendarevents");
            lock (events)
            {
                if (!eventsMoved)
                {
                    var days = (DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7)) - EventsWeek).Days;
                    foreach (var e in events)
                        foreach (var edge in new[] { "Start", "End" })
                            e![edge]!["DateTime"] = EventTime(e, edge).AddDays(days).ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture);
                    eventsMoved = true;
                }
            }
            return events;
        }
    }

    /// <summary>An event's Start or End; its DateTime is written in its TimeZone (the data uses UTC).</summary>
    private static DateTime EventTime(JsonNode e, string edge) =>
        DateTime.Parse((string)e[edge]!["DateTime"]!, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

    /// <summary>
    /// The $filter clauses "Start|End/DateTime ge|gt|le|lt|eq 'date'" joined by "and"; a date with Z
    /// or an offset is converted to UTC, a date without is taken as UTC like the events' own.
    /// </summary>
    private static List<Func<JsonNode, bool>> ParseFilter(string? filter)
    {
        var conditions = new List<Func<JsonNode, bool>>();
        if (string.IsNullOrWhiteSpace(filter)) return conditions;
        foreach (var clause in Regex.Split(filter.Trim(), @"\s+and\s+"))
        {
            var match = Regex.Match(clause, @"^(Start|End)/DateTime\s+(ge|gt|le|lt|eq)\s+'([^']*)'$");
            if (!match.Success) throw new FormatException($"Unsupported filter clause: {clause}");
            if (!DateTime.TryParse(match.Groups[3].Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var value))
                throw new FormatException($"Invalid date in filter: {match.Groups[3].Value}");
            var edge = match.Groups[1].Value;
            var op = match.Groups[2].Value;
            conditions.Add(e =>
            {
                var compared = EventTime(e, edge).CompareTo(value);
                return op switch { "ge" => compared >= 0, "gt" => compared > 0, "le" => compared <= 0, "lt" => compared < 0, _ => compared == 0 };
            });
        }
        return conditions;
    }

    /// <summary>{"value":[...]}, with "@odata.count" when $count=true is asked.</summary>
    private static IResult List(HttpRequest request, IEnumerable<JsonNode?> rows)
    {
        var value = new JsonArray(rows.Select(r => r?.DeepClone()).ToArray());
        var reply = new JsonObject();
        if (request.Query["$count"] == "true") reply["@odata.count"] = value.Count;
        reply["value"] = value;
        return Results.Json(reply);
    }

    private static JsonNode Without(JsonNode row, string field)
    {
        var copy = row.DeepClone().AsObject();
        copy.Remove(field);
        return copy;
    }

    private static IResult Error(string code, string message, int status) =>
        Results.Json(new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } }, statusCode: status);
}

// Stand-in for the PDM API and the mail/calendar service, which cannot be had here.
// It keeps its data in memory, loaded from data/*.json, and answers each request from it.
using System.Text.Json.Nodes;

namespace PdmServer;

public static class StubServer
{
    /// <summary>Builds the server; the listening address comes from the "Urls" setting (or --urls).</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Services.AddCors();
        builder.Services.AddSingleton(new Store(Path.Combine(AppContext.BaseDirectory, "data")));
        var app = builder.Build();
        app.UseCors(policy => policy.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod().WithExposedHeaders("*"));
        var store = app.Services.GetRequiredService<Store>();

        // Every PDM endpoint answers 401 without a valid "token" header.
        var pdm = app.MapGroup("").AddEndpointFilter(async (context, next) =>
            store.UserForToken(context.HttpContext.Request.Headers["token"]) == null
                ? Results.Unauthorized()
                : await next(context));

        AccountEndpoints.Map(app, pdm, store);
        ProjectEndpoints.Map(pdm, store);
        ContactEndpoints.Map(app, pdm, store);
        HrEndpoints.Map(pdm, store);
        FinanceEndpoints.Map(pdm, store);
        MailEndpoints.Map(app, store);
        return app;
    }

    /// <summary>The OData reply shape: {"value":[...]}.</summary>
    public static IResult OData(IEnumerable<JsonNode?> rows) =>
        Results.Json(new JsonObject { ["value"] = new JsonArray(rows.Select(r => r?.DeepClone()).ToArray()) });
}

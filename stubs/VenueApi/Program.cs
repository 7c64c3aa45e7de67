// Stand-in for the venue's server, which can't be had here: the app's API (app/Locations,
// app/AppNav, app/versionsettings) from the JSON files in Data/, and for any other address a small
// page showing what was asked for, which the app frames as the venue's page.
using System.Net;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

string dataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
IResult Json(string fileName) => Results.File(Path.Combine(dataFolder, fileName), "application/json");

app.MapGet("app/Locations", () => Json("locations.json"));
app.MapGet("app/versionsettings", () => Json("versionsettings.json"));

// The nav file holds one nav for each AppType.
app.MapGet("app/AppNav", (string appType) =>
{
    JsonNode navs = JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, "appnav.json")))!;
    JsonNode? nav = navs.AsObject().FirstOrDefault(n => string.Equals(n.Key, appType, StringComparison.OrdinalIgnoreCase)).Value;
    return nav == null ? Results.NotFound() : Results.Text(nav.ToJsonString(), "application/json");
});

app.MapGet("{**path}", (HttpRequest request) => Results.Content(
    $"""
    <!DOCTYPE html>
    <html>
    <head><meta charset="utf-8" /><title>Venue page</title></head>
    <body>
        <h1>{WebUtility.HtmlEncode(request.Path)}</h1>
        <p>{WebUtility.HtmlEncode(WebUtility.UrlDecode(request.QueryString.Value))}</p>
    </body>
    </html>
    """, "text/html"));

app.Run();

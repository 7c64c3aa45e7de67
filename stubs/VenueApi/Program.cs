// Stand-in for the venue's server, which can't be had here: the app's API (app/Locations,
// app/AppNav, app/versionsettings) from the JSON files in Data/, and for any other address a small
// page showing what was asked for, with forms for a purchase and a loyalty sign-in or sign-out,
// which the app frames as the venue's page.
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

// The venue's pages tell the app of a purchase or a loyalty sign-in or sign-out by posting a JSON
// message to the app's window; the forms post what the user enters.
app.MapGet("{**path}", (HttpRequest request) => Results.Content(
    $$"""
    <!DOCTYPE html>
    <html>
    <head><meta charset="utf-8" /><title>Venue page</title></head>
    <body>
        <h1>{{WebUtility.HtmlEncode(request.Path)}}</h1>
        <p>{{WebUtility.HtmlEncode(WebUtility.UrlDecode(request.QueryString.Value))}}</p>
        <form id="purchase">
            <h2>Purchase</h2>
            <label>Confirmation number <input name="ConfirmationNumber" required /></label>
            <label>Film <input name="FeatureName" required /></label>
            <label>Location <input name="Location" /></label>
            <label>Auditorium <input name="Auditorium" /></label>
            <label>Showtime <input name="PerformanceStart" type="datetime-local" required /></label>
            <label>Seats <input name="Seats" placeholder="F7, F8" /></label>
            <label>Ticket <input name="Name" /></label>
            <label>Quantity <input name="Quantity" type="number" min="0" value="1" /></label>
            <label>Price <input name="Price" type="number" min="0" step="0.01" value="0" /></label>
            <label>Tax <input name="Tax" type="number" min="0" step="0.01" value="0" /></label>
            <label>Total <input name="Total" type="number" min="0" step="0.01" value="0" /></label>
            <button>Complete purchase</button>
        </form>
        <form id="loyalty">
            <h2>Loyalty</h2>
            <label>Username <input name="Username" /></label>
            <label>Password <input name="Password" type="password" /></label>
            <button value="loyalty.signin">Sign in</button>
            <button value="loyalty.signout">Sign out</button>
        </form>
        <script>
            const post = message => window.parent.postMessage(JSON.stringify(message), '*');
            const localNow = () => new Date(Date.now() - new Date().getTimezoneOffset() * 60000).toISOString().slice(0, 19);

            document.getElementById('purchase').addEventListener('submit', event => {
                event.preventDefault();
                const f = Object.fromEntries(new FormData(event.target));
                post({
                    Action: 'purchase.complete',
                    Purchase: {
                        ConfirmationNumber: f.ConfirmationNumber, FeatureName: f.FeatureName, Location: f.Location,
                        Auditorium: f.Auditorium, PerformanceStart: f.PerformanceStart, OccurredAt: localNow(),
                        Seats: f.Seats.split(',').map(s => s.trim()).filter(s => s),
                        Tickets: [{ Name: f.Name, Quantity: +f.Quantity, Price: +f.Price, Tax: +f.Tax }],
                        Total: +f.Total
                    }
                });
            });

            document.getElementById('loyalty').addEventListener('submit', event => {
                event.preventDefault();
                const f = Object.fromEntries(new FormData(event.target));
                post(event.submitter.value === 'loyalty.signin'
                    ? { Action: 'loyalty.signin', Loyalty: { Username: f.Username, Password: f.Password } }
                    : { Action: 'loyalty.signout' });
            });
        </script>
    </body>
    </html>
    """, "text/html"));

app.Run();

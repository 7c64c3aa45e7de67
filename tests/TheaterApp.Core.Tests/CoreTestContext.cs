/*
 * Shared fixture for the Core UI tests. The constructor resets the static AppSettings,
 * CompanySettings and Main's first-run flag, and scripts the JS answers for network state and
 * theme. It registers the Core services with in-memory fakes for the venue API, storage and
 * device. Because those statics are shared, the assembly attribute turns off parallel test runs.
 */
using System.Net;
using System.Reflection;
using System.Text.Json;
using Blazored.LocalStorage;
using Blazored.Modal;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TheaterApp.Core;
using TheaterApp.Core.Helpers;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using VijayAnand.MauiToolkit.Core.Services;
using Location = TheaterApp.Core.Models.Location;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheaterApp.Core.Tests;

/// <summary>
/// Joins the Core components and AppDataStore as the hosts do, with a fake venue API behind
/// IHttpClientFactory, in-memory storage and bUnit's JSInterop for the browser.
/// </summary>
public abstract class CoreTestContext : BunitContext
{
    /// <summary>
    /// Kept as fields so tests can seed and inspect them; they are registered as singletons below,
    /// so the component tree works on these same instances.
    /// </summary>
    protected readonly FakeApi Api = new();
    protected readonly MemoryLocalStorage LocalStorage = new();
    protected readonly MemorySecureStorage SecureStorage = new();
    protected readonly FakeDevice Device = new();

    protected CoreTestContext()
    {
        // These statics outlive a single test, so every context sets them back before a test
        // changes them.
        AppSettings.Version = "1.0";
        AppSettings.IsProduction = false;
        AppSettings.UseLocalApi = true;
        AppSettings.AppType = AppType.App;
        CompanySettings.CompanyUrl = "theater.example";
        CompanySettings.AppTitle = "Theater";
        CompanySettings.LocationCode = null;
        // Main keeps a private static isFirstTime flag; reflection sets it back to true so each
        // test renders Main as if for the first time.
        typeof(Main).GetField("isFirstTime", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, true);

        // Loose mode makes JS calls with no setup return defaults instead of failing, e.g.
        // passInstanceOfDataStore, which JobTests reads back from the recorded invocations.
        JSInterop.Mode = JSRuntimeMode.Loose;
        SetOnline(true);
        // A test may set this up again without a result and answer later, as the layout test does
        // with Dark.
        JSInterop.Setup<string>("window.getTheme").SetResult("Light");

        Services.AddSingleton<AppState>();
        Services.AddScoped<IDataStore, AppDataStore>();
        Services.AddSingleton<ILocalStorageService>(LocalStorage);
        Services.AddSingleton<IHttpClientFactory>(Api);
        Services.AddSingleton<ISecureStorage>(SecureStorage);
        Services.AddSingleton<IPlatformInfo>(Device);
        Services.AddSingleton<IGeolocationService>(Device);
        Services.AddSingleton<IDialogService>(Device);
        Services.AddSingleton<INavigationService>(Device);
        // An empty configuration, so any IConfiguration reader finds no keys.
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        Services.AddBlazoredModal();
    }

    /// <summary>
    /// Resolved on each access; AppState is a singleton here, so repeated reads give the same
    /// state.
    /// </summary>
    protected AppState State => Services.GetRequiredService<AppState>();
    protected AppDataStore DataStore => (AppDataStore)Services.GetRequiredService<IDataStore>();
    protected BunitNavigationManager Navigator => Services.GetRequiredService<BunitNavigationManager>();

    protected void SetOnline(bool online)
    {
        // Both calls get the same value; watchNetworkState matches any arguments because its
        // argument is a fresh DotNetObjectReference on each render.
        JSInterop.Setup<bool>("readNetworkState").SetResult(online);
        JSInterop.Setup<bool>("watchNetworkState", _ => true).SetResult(online);
    }

    /// <summary>Renders the app's root component at the given address, as a host page does.</summary>
    protected IRenderedComponent<Main> RenderMainAt(string path)
    {
        Navigator.NavigateTo(path);
        return Render<Main>();
    }

    /// <summary>Loads nav and locations into AppState as Main does at startup.</summary>
    protected async Task LoadStateAsync()
    {
        // The store is marked online before the two fetches; the version-settings test shows that
        // offline it answers from its cache without a request.
        DataStore.UpdateNetworkStatus(true);
        State.SetAppNav(await DataStore.GetAppNavAsync(true));
        // Sorted by name, e.g. Alpha Theater, Mid Screens, Zeta Cinema for FakeApi's three.
        State.SetLocations((await DataStore.GetLocationsAsync(true)).OrderBy(l => l.Name).ToList());
    }
}

/// <summary>The venue API: answers GET requests by path from JSON bodies, and records them.</summary>
public class FakeApi : HttpMessageHandler, IHttpClientFactory
{
    /// <summary>
    /// Three locations in two states and not in name order: Zeta and Alpha in Texas, Mid in Ohio.
    /// </summary>
    public readonly Location[] Locations =
    {
        TestData.Location("zet", "Zeta Cinema", "Texas", 30.27, -97.74),
        TestData.Location("alp", "Alpha Theater", "Texas", 29.76, -95.37),
        TestData.Location("mid", "Mid Screens", "Ohio", 39.96, -82.99),
    };

    public readonly AppNav Nav = new() { AppNavItems = TestData.Nav() };
    /// <summary>
    /// Keyed by path without the leading slash; an entry here overrides the built-in locations or
    /// nav answer.
    /// </summary>
    public readonly Dictionary<string, string> Bodies = new();
    /// <summary>
    /// Each request's path and query, in order, so tests can check whether any was sent.
    /// </summary>
    public readonly List<string> Requests = new();

    /// <summary>
    /// Each client wraps this handler and passes false, so disposing a client leaves the handler
    /// usable for the next one.
    /// </summary>
    public HttpClient CreateClient(string name) => new(this, false);

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        Requests.Add(request.RequestUri!.PathAndQuery);
        // Matching uses the path alone, so app/AppNav with an appType query still finds the nav;
        // queries only show up in Requests.
        string path = request.RequestUri.AbsolutePath.TrimStart('/');
        string? body = Bodies.TryGetValue(path, out var given) ? given
            : path == "app/Locations" ? Serializer.ToJson(Locations)
            : path == "app/AppNav" ? Serializer.ToJson(Nav)
            : null;
        // Any path without a body gets 404, e.g. app/versionsettings unless a test puts it in
        // Bodies.
        return Task.FromResult(body == null
            ? new HttpResponseMessage(HttpStatusCode.NotFound)
            : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body) });
    }
}

public static class TestData
{
    /// <summary>
    /// StateCode and State.Id are the first two letters upper-cased: Texas gives TE, Ohio gives OH;
    /// every location gets a new Id.
    /// </summary>
    public static Location Location(string code, string name, string state, double latitude, double longitude) => new()
    {
        Id = Guid.NewGuid(), Code = code, Name = name, Address1 = "1 Main St", City = "Town", StateCode = state[..2].ToUpper(),
        State = new State { Id = state[..2].ToUpper(), Name = state }, PostalCode = "10000", PhoneNumber = "555-0100",
        Latitude = latitude, Longitude = longitude
    };

    public static AppNavItem NavItem(string code, string path, int sortOrder) =>
        new() { Code = code, Text = code + " tab", Path = path, PathWithoutLocation = "", SortOrderTab = sortOrder };

    /// <summary>
    /// Every purchase has seats F5 and F6, two Adult tickets and a total of 24.5, and the film is
    /// named after its number.
    /// </summary>
    public static Purchase Purchase(string number, DateTime performanceStart, DateTime occurredAt) => new()
    {
        ConfirmationNumber = number, FeatureName = "Film " + number, Location = "Alpha Theater", Auditorium = "4",
        PerformanceStart = performanceStart, OccurredAt = occurredAt, Seats = new[] { "F5", "F6" },
        Tickets = new[] { new Ticket { Name = "Adult", Quantity = 2 } }, Total = 24.5, Poster = "poster.jpg"
    };

    public static List<AppNavItem> Nav() => new()
    {
        NavItem("Index", "locations/autolocate", 0),
        NavItem("Home", "web?url=home/{l}", 1),
        NavItem("Purchases", "purchases", 2),
        NavItem("Locations", "locations", 3),
    };
}

/// <summary>Device services: platform, position (straight-line ordering), alerts.</summary>
public class FakeDevice : IPlatformInfo, IGeolocationService, IDialogService, INavigationService
{
    /// <summary>
    /// Null unless a test sets it; both location methods hand it back as is, null included.
    /// </summary>
    public GeoLocation? Position;
    public readonly List<string> Alerts = new();

    public bool IsAndroid() => false;
    public bool IsIOS() => false;
    public bool IsWindows() => false;
    public bool IsVirtual() => true;
    public string Version() => "";
    public string AppName() => "TheaterApp";
    public string StoreUrl(string id) => id;

    public Task<GeoLocation> GetCachedLocation() => Task.FromResult(Position!);
    public Task<GeoLocation> GetCurrentLocation() => Task.FromResult(Position!);
    /// <summary>
    /// Orders by squared difference in degrees: from 39.0, -84.5, Mid Screens scores about 0.92 +
    /// 2.28 = 3.2, Alpha about 204 and Zeta about 252, so Mid comes first.
    /// </summary>
    public Task<List<Location>> GetLocationsByDistance(GeoLocation current, List<Location> locations) =>
        Task.FromResult(locations.OrderBy(l => Math.Pow(l.Latitude - current.Latitude, 2) + Math.Pow(l.Longitude - current.Longitude, 2)).ToList());

    public Task DisplayAlertAsync(string title, string message, string cancel)
    {
        // Recorded as title: message, the form the offline test looks for; the cancel text is
        // dropped.
        Alerts.Add($"{title}: {message}");
        return Task.CompletedTask;
    }
}

public class MemorySecureStorage : ISecureStorage
{
    public readonly Dictionary<string, string> Values = new();

    public Task<string?> GetAsync(string key) => Task.FromResult(Values.GetValueOrDefault(key));
    public Task<bool> Remove(string key) => Task.FromResult(Values.Remove(key));
    public Task RemoveAll() { Values.Clear(); return Task.CompletedTask; }
    public Task SetAsync(string key, string value) { Values[key] = value; return Task.CompletedTask; }
}

/// <summary>The browser's local storage: items kept as JSON, so each read gives new objects.</summary>
public class MemoryLocalStorage : ILocalStorageService
{
    /// <summary>
    /// Keyed by storage key, e.g. Purchases and Locations in JobTests.
    /// </summary>
    public readonly Dictionary<string, string> Items = new();

    public event EventHandler<ChangingEventArgs>? Changing;
    public event EventHandler<ChangedEventArgs>? Changed;

    /// <summary>
    /// A missing key reads as default, which is null for the lists the tests store.
    /// </summary>
    public T? Get<T>(string key) => Items.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default;
    public void Set<T>(string key, T value) => Items[key] = JsonSerializer.Serialize(value);

    public ValueTask ClearAsync(CancellationToken cancellationToken = default) { Items.Clear(); return default; }
    public ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default) => new(Get<T>(key));
    public ValueTask<string?> GetItemAsStringAsync(string key, CancellationToken cancellationToken = default) => new(Items.GetValueOrDefault(key));
    public ValueTask<string?> KeyAsync(int index, CancellationToken cancellationToken = default) => new(Items.Keys.ElementAtOrDefault(index));
    public ValueTask<IEnumerable<string>> KeysAsync(CancellationToken cancellationToken = default) => new(Items.Keys.ToList());
    public ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) => new(Items.ContainsKey(key));
    public ValueTask<int> LengthAsync(CancellationToken cancellationToken = default) => new(Items.Count);
    public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default) { Items.Remove(key); return default; }
    public ValueTask RemoveItemsAsync(IEnumerable<string> keys, CancellationToken cancellationToken = default) { foreach (var key in keys) Items.Remove(key); return default; }
    public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default) { Set(key, data); return default; }
    public ValueTask SetItemAsStringAsync(string key, string data, CancellationToken cancellationToken = default) { Items[key] = data; return default; }
}

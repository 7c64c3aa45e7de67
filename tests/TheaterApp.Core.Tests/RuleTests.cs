/*
 * Checks the core rules the app's jobs rest on. It covers how the app state selects and prefers
 * locations, and how the data store caches locations, nav and purchases against the fake API and
 * local storage. It also covers nav item links, settings taken from configuration or the host
 * address, and the autolocate and selector flows rendered through the main component. Each test
 * arranges state through the inherited context's Api, LocalStorage, Device and Navigator, then
 * asserts on state, the API's recorded requests or the navigation history.
 */
using System.Collections.Specialized;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TheaterApp.Core.Extensions;
using TheaterApp.Core.Helpers;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using Location = TheaterApp.Core.Models.Location;

namespace TheaterApp.Core.Tests;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : CoreTestContext
{
    /// <summary>
    /// The first entry of the navigator's history, read as the target of the latest navigation in
    /// the flows below.
    /// </summary>
    private string LastNavigation => Navigator.History.First().Uri;

    [Fact]
    public void Selecting_by_code_ignores_case_and_falls_back_to_the_preferred_location()
    {
        // Locations are loaded into state first because selection looks the code up among them;
        // "ALP" selecting "alp" shows that lookup ignores case.
        State.SetLocations(Api.Locations.ToList());
        State.SetSelectedLocation("ALP");
        Assert.Equal("alp", State.SelectedLocation.Code);

        // An unknown code leaves nothing selected rather than keeping the earlier choice.
        State.SetSelectedLocation("unknown");
        Assert.Null(State.SelectedLocation);

        // Starring index 2 and then index 0 leaves exactly one preferred location, "zet", so a new
        // preference clears the old one.
        State.SetPreferredLocation(Api.Locations[2], true);
        State.SetPreferredLocation(Api.Locations[0], true);
        Assert.Equal("zet", Assert.Single(State.Locations, l => l.IsPreferred).Code);
        // A null code and the parameterless overload both fall back to the preferred location.
        State.SetSelectedLocation((string)null!);
        Assert.Equal("zet", State.SelectedLocation.Code);
        State.SetSelectedLocation();
        Assert.Equal("zet", State.SelectedLocation.Code);
    }

    [Fact]
    public async Task Refreshed_locations_keep_the_preferred_flag_and_the_cache_serves_offline()
    {
        // The cache copies each API location with zero coordinates but the API's id, with "alp"
        // marked preferred. After the forced refresh, a latitude of 30.27 shows that the fetched
        // values replaced the cached ones, while the preferred flag survived.
        var cached = Api.Locations.Select(l => TestData.Location(l.Code, l.Name, l.State.Name, 0, 0)).ToList();
        cached.ForEach(l => l.Id = Api.Locations.Single(a => a.Code == l.Code).Id);
        cached[1].IsPreferred = true;
        LocalStorage.Set("Locations", cached);
        DataStore.UpdateNetworkStatus(true);

        var fetched = await DataStore.GetLocationsAsync(true);
        Assert.Equal("alp", Assert.Single(fetched, l => l.IsPreferred).Code);
        Assert.Equal(30.27, fetched[0].Latitude);

        // Offline, the forced refresh still returns the three cached locations, and clearing
        // Requests first makes the empty check prove that no API call was made.
        DataStore.UpdateNetworkStatus(false);
        Api.Requests.Clear();
        Assert.Equal(3, (await DataStore.GetLocationsAsync(true)).Count);
        Assert.Empty(Api.Requests);
    }

    [Fact]
    public async Task Without_a_cached_nav_it_is_fetched_and_an_empty_fetched_nav_keeps_the_cache()
    {
        DataStore.UpdateNetworkStatus(true);
        // With no AppNav in local storage, looking up an item has to fetch the nav from the API.
        Assert.Equal("purchases", (await DataStore.GetAppNavItemAsync("Purchases")).Path);

        // A cached nav of four items plus an API body whose item list is empty.
        LocalStorage.Set("AppNav", new AppNav { AppNavItems = TestData.Nav() });
        Api.Bodies["app/AppNav"] = "{\"appNavItems\":[]}";

        // The forced refresh still calls the API, with AppType=App and an AppVer parameter, but
        // the empty result doesn't overwrite the four cached items; the item lookup by code
        // ignores case.
        var nav = await DataStore.GetAppNavAsync(true);

        Assert.Equal(4, nav.AppNavItems.Count);
        Assert.Contains("/app/AppNav?AppType=App&AppVer=", Api.Requests);
        Assert.Equal("purchases", (await DataStore.GetAppNavItemAsync("PURCHASES")).Path);
    }

    /// <summary>
    /// Each row gives a path, an optional location-free path, a code, a pattern for GetLink and the
    /// expected GetUrl. With code "abc", "{l}" becomes "abc"; with an empty code, "a/{l}/b" gives
    /// "a/b". A set PathWithoutLocation replaces the path only when the code is empty. Web paths
    /// link as Web/Home/&lt;segment&gt;/&lt;code&gt;, while other paths link to themselves and
    /// yield an empty URL.
    /// </summary>
    [Theory]
    [InlineData("web?url=home/{l}", "", "abc", "^Web/Home/[^/]+/abc$", "home/abc")]
    [InlineData("web?url=a/{l}/b", "", "", "^Web/Home/[^/]+/$", "a/b")]
    [InlineData("web?url=home/{l}", "web?url=all", "", "^Web/Home/[^/]+/$", "all")]
    [InlineData("purchases", "all-purchases", "", "^all-purchases$", "")]
    [InlineData("purchases", "all-purchases", "abc", "^purchases$", "")]
    public void Nav_item_links_and_urls_follow_the_location(string path, string pathWithoutLocation, string code, string link, string url)
    {
        var item = new AppNavItem { Code = "Home", Path = path, PathWithoutLocation = pathWithoutLocation };

        Assert.Matches(link, item.GetLink(code));
        Assert.Equal(url, item.GetUrl(code));
    }

    [Fact]
    public void Base_url_is_the_company_host_in_production_and_staging_otherwise()
    {
        // BaseUrl is built from CompanyUrl and IsProduction: outside production it is a staging
        // host derived from the company URL, and in production it is the company URL itself.
        CompanySettings.CompanyUrl = "grand.cinema.com";
        Assert.Equal("https://grand.cinemastaging.venue-hosting.example/", CompanySettings.BaseUrl);

        AppSettings.IsProduction = true;
        Assert.Equal("https://grand.cinema.com/", CompanySettings.BaseUrl);
    }

    [Fact]
    public async Task A_stored_purchase_drops_purchases_a_year_old()
    {
        // The stored purchase's dates are a year old, so saving a new one prunes it and leaves
        // only "NEW".
        LocalStorage.Set("Purchases", new[] { TestData.Purchase("OLD", DateTime.Now.AddYears(-1), DateTime.Now.AddYears(-1).AddMinutes(-1)) });

        await DataStore.UpdatePurchases(TestData.Purchase("NEW", DateTime.Now, DateTime.Now));

        Assert.Equal("NEW", Assert.Single(await DataStore.GetPurchases()).ConfirmationNumber);
        // An unknown action is echoed back with null loyalty and purchase; the capitalised
        // "ACTION" key still binds, so property names are matched without regard to case.
        Assert.Equal("{\"Action\":\"other\",\"Loyalty\":null,\"Purchase\":null}", await DataStore.ProcessMessageAsync("{\"ACTION\":\"other\"}"));
    }

    [Fact]
    public async Task The_device_id_is_made_once_and_kept()
    {
        // The first call creates the id and writes it to secure storage under "deviceid"; the
        // second call returns that same value.
        string id = await DataStore.GetDeviceId();

        Assert.Equal(id, await DataStore.GetDeviceId());
        Assert.Equal(id, SecureStorage.Values["deviceid"]);
    }

    [Fact]
    public void Without_a_version_the_data_store_reads_its_settings_from_configuration_or_the_host()
    {
        // With Version cleared, creating the data store loads settings, here from an in-memory
        // configuration that supplies every key.
        AppSettings.Version = null;
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["CompanyUrl"] = "grand.example", ["AppTitle"] = "Grand", ["Version"] = "2.0", ["IsProduction"] = "true",
            ["UseLocalApi"] = "false", ["AppType"] = "Kiosk", ["LocationCode"] = "alp"
        }).Build());

        // Merely resolving DataStore triggers the settings load; the discard keeps that access.
        _ = DataStore;
        Assert.Equal(("grand.example", "Grand", "alp"), (CompanySettings.CompanyUrl, CompanySettings.AppTitle, CompanySettings.LocationCode));
        Assert.Equal(("2.0", true, false, AppType.Kiosk), (AppSettings.Version, AppSettings.IsProduction, AppSettings.UseLocalApi, AppSettings.AppType));

        // Version is cleared again and the current address becomes a hosted kiosk URL. A data
        // store resolved from a fresh scope then takes the company URL from the host's hyphenated
        // label and the location code from the l query parameter.
        AppSettings.Version = null;
        Navigator.NavigateTo("https://regal-com-kiosk.venue.example/?l=mid");
        Services.GetRequiredService<IServiceScopeFactory>().CreateScope().ServiceProvider.GetRequiredService<IDataStore>();
        Assert.Equal(("regal.com", "mid", AppType.Kiosk), (CompanySettings.CompanyUrl, CompanySettings.LocationCode, AppSettings.AppType));
    }

    [Fact]
    public void Autolocate_with_one_location_opens_its_home_at_once()
    {
        // The API returns a single location, so autolocate needs no position. It selects that
        // location, sets the company location code and navigates to its home link.
        Api.Bodies["app/Locations"] = Serializer.ToJson(new[] { Api.Locations[1] });

        RenderMainAt("/locations/autolocate");

        Assert.Equal("alp", State.SelectedLocation.Code);
        Assert.Equal("alp", CompanySettings.LocationCode);
        Assert.Matches("^Web/Home/[^/]+/alp$", LastNavigation);
    }

    [Fact]
    public void Autolocate_without_a_position_shows_the_list()
    {
        // With no device position and several locations, the list section stays visible, nothing
        // is selected and the address is unchanged.
        var cut = RenderMainAt("/locations/autolocate");

        Assert.False(cut.Find(".locations__section").HasAttribute("hidden"));
        Assert.Null(State.SelectedLocation);
        Assert.Equal("http://localhost/locations/autolocate", Navigator.Uri);
    }

    [Fact]
    public void Autolocate_that_finds_no_nearby_location_shows_the_list()
    {
        // A position combined with an empty location list finds nothing nearby, so the list is
        // shown.
        Api.Bodies["app/Locations"] = "[]";
        Device.Position = new GeoLocation { Latitude = 39.0, Longitude = -84.5 };

        var cut = RenderMainAt("/locations/autolocate");

        Assert.False(cut.Find(".locations__section").HasAttribute("hidden"));
    }

    [Fact]
    public void Starring_in_the_selector_reloads_the_current_page_for_the_location()
    {
        var cut = RenderMainAt("/purchases");

        // The first star icon in the preferred block belongs to "alp". Clicking it selects and
        // stars that location, then reloads the current page's path, "purchases".
        cut.FindAll(".dropdown__prefBlock .clickable i")[0].Click();

        Assert.Equal("alp", State.SelectedLocation.Code);
        Assert.True(State.SelectedLocation.IsPreferred);
        Assert.Equal("purchases", LastNavigation);
    }

    [Fact]
    public void A_nav_that_hides_the_location_selector_leaves_it_out_of_the_layout()
    {
        // With HideLocationSelector set, the layout renders no selector but still renders all four
        // nav links.
        Api.Nav.HideLocationSelector = true;

        var cut = RenderMainAt("/purchases");

        Assert.Empty(cut.FindAll(".locationSelector"));
        Assert.Equal(4, cut.FindAll(".appNav__link").Count);
    }

    [Fact]
    public void Adding_a_range_raises_one_change_and_skips_a_null_source()
    {
        // Starting from one item, the two-item range arrives as one Add event at index 1 carrying
        // two items; the null source adds nothing and raises no event.
        var collection = new ObservableRangeCollection<int> { 1 };
        var changes = new List<NotifyCollectionChangedEventArgs>();
        collection.CollectionChanged += (_, e) => changes.Add(e);

        new[] { 2, 3 }.AddTo(collection);
        ((IEnumerable<int>)null!).AddTo(collection);

        Assert.Equal(new[] { 1, 2, 3 }, collection);
        var change = Assert.Single(changes);
        Assert.Equal((NotifyCollectionChangedAction.Add, 1, 2), (change.Action, change.NewStartingIndex, change.NewItems!.Count));
    }

    [Fact]
    public async Task Query_string_fragment_and_text_helpers()
    {
        // Repeated keys are joined with commas. A value that doesn't parse as the requested type
        // returns false, and so does a missing key.
        Navigator.NavigateTo("/page?n=7&s=a&s=b&d=x#seats");

        Assert.True(Navigator.TryGetQueryString("n", out int number) && number == 7);
        Assert.True(Navigator.TryGetQueryString("s", out string text) && text == "a,b");
        Assert.False(Navigator.TryGetQueryString("d", out decimal _));
        Assert.False(Navigator.TryGetQueryString("missing", out int _));

        // The fragment "seats" is handed to the scrollToFragment JS function.
        await Navigator.NavigateToFragmentAsync(JSInterop.JSRuntime);
        Assert.Equal("seats", JSInterop.Invocations["scrollToFragment"].Single().Arguments[0]);

        // HashTag prefixes "#" and returns null for whitespace.
        Assert.Equal(("#top", null), ("top".HashTag(), " ".HashTag()));
    }
}

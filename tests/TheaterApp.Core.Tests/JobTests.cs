/*
 * Each fact renders Main at an address through RenderMainAt or drives AppDataStore directly. It
 * then checks the markup, AppState, the fake storages or the navigation history. Locations, nav
 * and API answers come from CoreTestContext, and tests seed SecureStorage, LocalStorage and
 * Api.Bodies to set up other cases.
 */
using System.Web;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using TheaterApp.Core.Helpers;
using TheaterApp.Core.Services;

namespace TheaterApp.Core.Tests;

/// <summary>One test for each job of the Razor UI, through Main as the hosts render it.</summary>
public class JobTests : CoreTestContext
{
    /// <summary>
    /// bUnit's history holds the newest navigation first, so this is the last NavigateTo, with the
    /// Uri as passed, possibly relative like purchases.
    /// </summary>
    private string LastNavigation => Navigator.History.First().Uri;

    [Fact]
    public void Startup_loads_nav_sorted_locations_selection_device_id_and_credentials()
    {
        // Upper case against the stored code mid, so selecting mid shows the LocationCode match
        // ignores case.
        CompanySettings.LocationCode = "MID";
        SecureStorage.Values["username"] = "ann";
        SecureStorage.Values["password"] = "secret";

        RenderMainAt("/purchases");

        Assert.Equal(new[] { "Alpha Theater", "Mid Screens", "Zeta Cinema" }, State.Locations.Select(l => l.Name));
        Assert.Equal(4, State.AppNav.AppNavItems.Count);
        Assert.Equal("mid", State.SelectedLocation.Code);
        // No deviceid was seeded, so this read passes only if startup stored one, and State must
        // hold the same value.
        Assert.Equal(SecureStorage.Values["deviceid"], State.DeviceId);
        Assert.Equal(("ann", "secret"), (State.Username, State.Password));
    }

    [Fact]
    public void Home_redirects_to_the_index_item_or_the_current_path_item()
    {
        Device.Position = null;
        RenderMainAt("/");
        Assert.Contains(Navigator.History, h => h.Uri == "locations/autolocate");

        // With CurrentPath naming a nav code, the home address goes to that item's path instead of
        // the Index item's.
        State.CurrentPath = "Purchases";
        Navigator.NavigateTo("/");
        Assert.Equal("purchases", LastNavigation);
    }

    [Fact]
    public void Locations_grid_groups_by_state_and_a_click_opens_home_for_the_location()
    {
        var cut = RenderMainAt("/locations");

        // State headings come alphabetically, so the second column is Texas, whose locations are
        // listed by name.
        Assert.Equal(new[] { "Ohio", "Texas" }, cut.FindAll(".locationStateGrid__stateHeading").Select(h => h.TextContent));
        Assert.Equal(new[] { "Alpha Theater", "Zeta Cinema" },
            cut.FindAll(".locationStateGrid__col")[1].QuerySelectorAll(".locationStateGrid__locationName").Select(n => n.TextContent));

        // Links run Mid, Alpha, Zeta across the columns, so index 1 is Alpha Theater.
        cut.FindAll(".locationStateGrid__locationLink")[1].Click();

        Assert.Equal("alp", State.SelectedLocation.Code);
        // Home's address ends in the location code; the segment before it is matched as any text.
        Assert.Matches("^Web/Home/[^/]+/alp$", LastNavigation);
    }

    [Fact]
    public void Autolocate_opens_home_for_the_nearest_location()
    {
        // Nearest under FakeDevice's ordering is Mid Screens, about 3.2 against 204 and 252.
        Device.Position = new GeoLocation { Latitude = 39.0, Longitude = -84.5 };

        RenderMainAt("/locations/autolocate");

        Assert.Equal("mid", State.SelectedLocation.Code);
        Assert.Matches("^Web/Home/[^/]+/mid$", LastNavigation);
    }

    [Fact]
    public void Starring_in_the_grid_stores_the_preferred_location_selects_it_and_opens_home()
    {
        var cut = RenderMainAt("/locations");

        // The third star belongs to Zeta Cinema in the Mid, Alpha, Zeta order.
        cut.FindAll(".locationStateGrid__locPref .clickable i")[2].Click();

        // Exactly one preferred location both in the stored Locations list and in AppState.
        Assert.Equal("zet", Assert.Single(LocalStorage.Get<List<Models.Location>>("Locations")!, l => l.IsPreferred).Code);
        Assert.Equal("zet", Assert.Single(State.Locations, l => l.IsPreferred).Code);
        Assert.Equal("zet", State.SelectedLocation.Code);
        Assert.Matches("^Web/Home/[^/]+/zet$", LastNavigation);
    }

    [Fact]
    public void Selector_shows_the_selection_opens_a_list_and_selects_without_navigating()
    {
        var cut = RenderMainAt("/purchases");
        Assert.Equal("Select Location", cut.Find(".dropdown__selectorTextWrp").TextContent);
        int navigations = Navigator.History.Count;

        cut.Find(".dropdown__selector").Click();
        Assert.False(cut.Find(".dropdown__menuWrp").HasAttribute("hidden"));
        // The preventDefault attribute keeps the link's own navigation from running, which the
        // unchanged history count below confirms.
        Assert.True(cut.FindAll(".dropdown__link")[2].HasAttribute("blazor:onclick:preventDefault"));
        cut.FindAll(".dropdown__link")[2].Click();

        Assert.Equal("zet", State.SelectedLocation.Code);
        Assert.Contains("Zeta Cinema", cut.Find(".dropdown__text--locName").TextContent);
        Assert.True(cut.Find(".dropdown__menuWrp").HasAttribute("hidden"));
        Assert.Equal(navigations, Navigator.History.Count);
    }

    [Fact]
    public void Venue_page_frames_the_nav_item_url_for_the_location_with_the_app_parameters()
    {
        // The credentials hold @ and &, so the src must carry them encoded as %40 and %26.
        SecureStorage.Values["deviceid"] = "dev-1";
        SecureStorage.Values["username"] = "ann@x";
        SecureStorage.Values["password"] = "p&w";

        var cut = RenderMainAt("/web/Home/now/alp");

        string src = cut.Find("iframe").GetAttribute("src")!;
        // Home's path web?url=home/{l} becomes home/alp, followed by appVer, deviceId and the
        // credentials; the refreshDate value is not checked.
        Assert.StartsWith("https://localhost:5002/home/alp?appVer=1.0&deviceId=dev-1&username=ann%40x&password=p%26w&refreshDate=", src);
        Assert.Equal("alp", State.SelectedLocation.Code);
        Assert.Equal("Home", State.CurrentPath);
    }

    [Fact]
    public async Task Venue_page_offline_alerts_that_a_connection_is_required()
    {
        // Nav and locations load while online; the JS network answers switch to offline only
        // before rendering.
        await LoadStateAsync();
        SetOnline(false);

        var cut = RenderMainAt("/web/Home/now/alp");

        Assert.Contains("Theater: Network connection is required.", Device.Alerts);
        // Offline, the frame is rendered with no src.
        Assert.Null(cut.Find("iframe").GetAttribute("src"));
    }

    [Fact]
    public async Task Messages_from_the_venue_page_reach_the_data_store()
    {
        RenderMainAt("/web/Home/now/alp");
        // The page passes the data store to script through passInstanceOfDataStore; its
        // reference's Value is the store the page uses.
        var reference = (DotNetObjectReference<IDataStore>)JSInterop.Invocations["passInstanceOfDataStore"].Last().Arguments[0]!;
        var store = (AppDataStore)reference.Value;

        // Sign-in sets the credentials in AppState and writes the password to secure storage.
        await store.ProcessMessageAsync("{\"action\":\"loyalty.signin\",\"loyalty\":{\"username\":\"ann\",\"password\":\"pw\"}}");
        Assert.Equal(("ann", "pw"), (State.Username, State.Password));
        Assert.Equal("pw", SecureStorage.Values["password"]);

        // Sign-out drops only the password: the username stays in storage and in State.
        await store.ProcessMessageAsync("{\"action\":\"loyalty.signout\"}");
        Assert.False(SecureStorage.Values.ContainsKey("password"));
        Assert.Equal("ann", SecureStorage.Values["username"]);
        Assert.Equal(("ann", null), (State.Username, State.Password));

        var purchase = TestData.Purchase("C1", DateTime.Now.AddDays(1), DateTime.Now);
        // The name arrives HTML-encoded and is read back decoded.
        purchase.FeatureName = "Tom &amp; Jerry";
        await store.ProcessMessageAsync(Serializer.ToJson(new Models.Message { Action = "purchase.complete", Purchase = purchase }));
        Assert.Equal("Tom & Jerry", Assert.Single(await store.GetPurchases()).FeatureName);
    }

    [Fact]
    public void Purchases_lists_upcoming_from_thirty_minutes_ago_and_past_ones()
    {
        // Thirty minutes is the cut: a start 25 minutes ago still counts as upcoming, while a
        // start 35 minutes ago is past.
        LocalStorage.Set("Purchases", new[]
        {
            TestData.Purchase("U1", DateTime.Now.AddMinutes(-25), DateTime.Now),
            TestData.Purchase("U2", DateTime.Now.AddDays(2), DateTime.Now),
            TestData.Purchase("P1", DateTime.Now.AddMinutes(-35), DateTime.Now),
        });

        var cut = RenderMainAt("/purchases");

        // Upcoming first, later showtime first, so U2 in two days precedes U1; the past P1 comes
        // last.
        Assert.Equal(new[] { "/purchase/U2", "/purchase/U1", "/purchase/P1" }, cut.FindAll(".purchases__itemLink").Select(a => a.GetAttribute("href")));
        Assert.Single(cut.FindAll(".purchases__item--past"));
        Assert.Equal("Purchases", State.CurrentPath);
    }

    [Fact]
    public void Purchases_without_upcoming_ones_says_so()
    {
        var cut = RenderMainAt("/purchases");

        Assert.Equal("0 Upcoming Movies", cut.Find(".purchases__message").TextContent);
    }

    [Fact]
    public void Purchase_page_shows_the_newest_purchase_with_that_number()
    {
        // The same confirmation number twice; the one with the later OccurredAt is shown, proved
        // by auditorium 9.
        var older = TestData.Purchase("C7", DateTime.Now.AddDays(1), DateTime.Now.AddDays(-2));
        var newer = TestData.Purchase("C7", DateTime.Now.AddDays(1), DateTime.Now);
        newer.Auditorium = "9";
        LocalStorage.Set("Purchases", new[] { older, newer });

        var cut = RenderMainAt("/purchase/C7");

        Assert.Equal("https://theaterstaging.venue-hosting.example/theater/ConfirmationCode?value=C7", cut.Find(".purchaseDetail__qr").GetAttribute("src"));
        Assert.EndsWith("9", cut.Find(".purchaseDetail__auditorium").TextContent);
        Assert.EndsWith("F5, F6", cut.Find(".purchaseDetail__seats").TextContent);
        // Quantity then name, so 2 and Adult give 2 Adult; the total 24.5 prints as $24.5.
        Assert.Equal("2 Adult", cut.Find(".purchaseDetail__ticketItem").TextContent);
        Assert.EndsWith("$24.5", cut.Find(".purchaseDetail__orderTotal").TextContent);

        var unseated = TestData.Purchase("C8", DateTime.Now.AddDays(1), DateTime.Now);
        (unseated.Seats, unseated.Tickets) = (null, null);
        LocalStorage.Set("Purchases", new[] { unseated });
        Navigator.NavigateTo("/purchases");
        Navigator.NavigateTo("/purchase/C8");
        Assert.Empty(cut.FindAll(".purchaseDetail__ticketItem"));
        Assert.EndsWith("Seats", cut.Find(".purchaseDetail__seats").TextContent);
    }

    [Fact]
    public void Layout_shows_the_nav_links_and_the_not_found_page_links_back()
    {
        CompanySettings.LocationCode = "mid";
        var theme = JSInterop.Setup<string>("window.getTheme");
        var cut = RenderMainAt("/purchases");

        var links = cut.FindAll(".appNav__link");
        Assert.Equal(new[] { "Index tab", "Home tab", "Purchases tab", "Locations tab" }, links.Select(a => a.TextContent));
        Assert.Matches("^Web/Home/[^/]+/mid$", links[1].GetAttribute("href"));

        Navigator.NavigateTo("/nowhere");

        // An unknown address gets the not-found text, a navbar link to the base address's
        // purchases page and no nav links.
        Assert.Contains("Sorry, there's nothing at this address.", cut.Markup);
        Assert.Equal("http://localhost/purchases", cut.Find("nav.navbar a").GetAttribute("href"));
        Assert.Empty(cut.FindAll(".appNav__link"));

        // The new setup left the theme pending; answering Dark later must restyle the navbar, so
        // the check waits for the re-render.
        theme.SetResult("Dark");
        cut.WaitForAssertion(() => Assert.Contains("navbar-dark", cut.Find("nav.navbar").ClassName));
    }

    [Fact]
    public async Task Version_settings_are_fetched_online_and_served_from_the_cache_offline()
    {
        // Lower camel case keys, read back as MinimumUpdateVersion 2.5 and ShouldForceUpdate true.
        Api.Bodies["app/versionsettings"] = "{\"minimumUpdateVersion\":2.5,\"shouldForceUpdate\":true}";
        DataStore.UpdateNetworkStatus(true);
        Assert.True((await DataStore.GetVersionSettingsAsync()).ShouldForceUpdate);

        DataStore.UpdateNetworkStatus(false);
        // Cleared so the empty check covers only the offline read, which must come from the cached
        // first answer.
        Api.Requests.Clear();

        Assert.Equal(2.5f, (await DataStore.GetVersionSettingsAsync()).MinimumUpdateVersion);
        Assert.Empty(Api.Requests);
    }
}

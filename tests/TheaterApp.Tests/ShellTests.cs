/*
 * Builds the app through MauiProgram on plain .NET and creates App the way the platform does,
 * using a test platform and two in-memory configurations. The tests check the settings App reads,
 * the main page's wiring to its view model and BlazorWebView, and which links stay inside the app.
 * They also check distance ordering of locations and that the container resolves every service the
 * pages inject. The constructor runs before each test and rebuilds the app, and tests don't run in
 * parallel, since AppSettings and CompanySettings are static and shared.
 */
using Blazored.LocalStorage;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using TheaterApp.Core;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using TheaterApp.Services;
using TheaterApp.ViewModels;
using TheaterApp.Views;
using VijayAnand.MauiToolkit.Core.Services;
using Location = TheaterApp.Core.Models.Location;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheaterApp.Tests;

/// <summary>The shell's jobs on plain net10.0: the app is built by MauiProgram and created as the platform does.</summary>
public class ShellTests
{
    private readonly MauiApp mauiApp;
    private readonly App app;

    public ShellTests()
    {
        // Installed before the app is built so dispatched work runs inline on the test thread.
        DispatcherProvider.SetCurrent(new ImmediateDispatcher());
        // Font size lookups resolve through this registration and get 20 for every named size.
        DependencyService.Register<FontSizes>();
        // Cleared so that App reads its settings again; Version then comes from TestPlatform.
        AppSettings.Version = null;

        mauiApp = MauiProgram.CreateMauiApp();
        // The first configuration feeds AppSettings and the second CompanySettings, as the first
        // test's assertions show.
        app = new App(new TestPlatform(), mauiApp.Services,
            Settings(("IsProduction", "true"), ("UseLocalApi", "true"), ("AppType", "Kiosk")),
            Settings(("AppTitle", "Grand"), ("CompanyUrl", "grand.example"), ("StatusBarColor", "#102030"), ("StatusBarStyle", "DarkContent")));
    }

    /// <summary>
    /// The cast expects App's main page to be a NavigationPage, and the first test checks it is an
    /// AppNavPage.
    /// </summary>
    private MainPage MainPage => (MainPage)((NavigationPage)app.MainPage!).RootPage;

    /// <summary>
    /// Turns key/value pairs into an in-memory configuration; a repeated key makes ToDictionary
    /// throw.
    /// </summary>
    private static IConfiguration Settings(params (string Key, string Value)[] values) =>
        new ConfigurationBuilder().AddInMemoryCollection(values.ToDictionary(v => v.Key, v => (string?)v.Value)).Build();

    [Fact]
    public void App_reads_the_company_and_app_settings()
    {
        Assert.Equal(("Grand", "grand.example", "#102030", "DarkContent"),
            (CompanySettings.AppTitle, CompanySettings.CompanyUrl, CompanySettings.StatusBarColor, CompanySettings.StatusBarStyle));
        // Version equals TestPlatform.Version(), and the "true" strings became booleans.
        Assert.Equal(("1.0", true, true, AppType.Kiosk), (AppSettings.Version, AppSettings.IsProduction, AppSettings.UseLocalApi, AppSettings.AppType));
        Assert.IsType<AppNavPage>(app.MainPage);
    }

    [Fact]
    public void Main_page_is_wired_to_its_view_model_and_hosts_the_blazor_ui()
    {
        var page = MainPage;

        var viewModel = Assert.IsType<MainViewModel>(page.BindingContext);
        Assert.Same(viewModel, page.ViewModel);
        Assert.Equal("Grand", page.Title);
        var webView = page.FindByName<BlazorWebView>("_blazorWebView");
        Assert.Equal("wwwroot/index.html", webView.HostPage);
        Assert.Equal(("#app", typeof(Main)), (webView.RootComponents[0].Selector, webView.RootComponents[0].ComponentType));

        ((IApplication)app).CreateWindow(null);
        // With a window created, the page can appear, after which its first behavior, the status
        // bar behavior, carries the configured colour and style.
        page.SendAppearing();
        var statusBar = (StatusBarBehavior)page.Behaviors[0];
        Assert.Equal((Color.FromArgb("#102030"), StatusBarStyle.DarkContent), (statusBar.StatusBarColor, statusBar.StatusBarStyle));
    }

    [Theory]
    [InlineData("https://www.google.com/maps", UrlLoadingStrategy.OpenInWebView)]
    [InlineData("https://youtube.com/watch?v=1", UrlLoadingStrategy.OpenInWebView)]
    [InlineData("https://tickets.grand.example/", UrlLoadingStrategy.OpenInWebView)]
    [InlineData("https://vendorsite.example/pay", UrlLoadingStrategy.OpenInWebView)]
    [InlineData("https://app.venue.example/", UrlLoadingStrategy.OpenInWebView)]
    [InlineData("https://kiosk.venue.example/", UrlLoadingStrategy.OpenInWebView)]
    [InlineData("https://notgoogle.com/", UrlLoadingStrategy.OpenExternally)]
    [InlineData("mailto:help@grand.example", UrlLoadingStrategy.OpenExternally)]
    [InlineData("https://grand.example/film?utm_source=app", UrlLoadingStrategy.OpenExternally)]
    [InlineData("https://other.example/", UrlLoadingStrategy.OpenExternally)]
    [InlineData("https://0.0.0.0/purchases", UrlLoadingStrategy.OpenInWebView)]
    public void Main_page_keeps_chosen_links_inside_the_app(string url, UrlLoadingStrategy expected)
    {
        Assert.Equal(expected, MainPage.FindByName<BlazorWebView>("_blazorWebView").FollowLink(new Uri(url)));
    }

    [Fact]
    public async Task Locations_are_ordered_by_distance_in_miles()
    {
        List<Location> locations = new()
        {
            new() { Code = "far", Latitude = 39.96, Longitude = -82.99 },
            new() { Code = "near", Latitude = 29.76, Longitude = -95.37 },
        };

        // From 30.27, -97.74 the two locations lie about 140–150 and 1000–1200 miles away, so the
        // nearer comes first and Distance is filled in miles.
        var ordered = await new GeolocationService().GetLocationsByDistance(new GeoLocation { Latitude = 30.27, Longitude = -97.74 }, locations);

        Assert.Equal(new[] { "near", "far" }, ordered.Select(l => l.Code));
        Assert.InRange(ordered[0].Distance, 140, 150);
        Assert.InRange(ordered[1].Distance, 1000, 1200);
    }

    [Fact]
    public void MauiProgram_registers_everything_the_pages_and_components_inject()
    {
        AppSettings.Version = "1.0";
        var services = mauiApp.Services.CreateScope().ServiceProvider;

        // The container's configuration reports UseLocalApi as "True", capitalised, unlike the
        // "true" passed to App.
        Assert.Equal("True", services.GetRequiredService<IConfiguration>()["UseLocalApi"]);
        // Two scopes yield the same AppState, so it is shared app-wide.
        Assert.Same(services.GetRequiredService<AppState>(), mauiApp.Services.CreateScope().ServiceProvider.GetRequiredService<AppState>());
        Assert.IsType<AppDataStore>(services.GetRequiredService<IDataStore>());
        foreach (var type in new[]
        {
            typeof(IPlatformInfo), typeof(IGeolocationService), typeof(ISecureStorage), typeof(IDialogService), typeof(INavigationService),
            typeof(ILocalStorageService), typeof(IModalService), typeof(IHttpClientFactory), typeof(IJSRuntime), typeof(NavigationManager),
            typeof(MainViewModel), typeof(WebViewModel), typeof(MainPage),
        })
        {
            // GetRequiredService throws for any unregistered type, failing the test.
            Assert.NotNull(services.GetRequiredService(type));
        }
        var webPage = services.GetRequiredService<WebPage>();
        Assert.IsType<WebViewModel>(webPage.ViewModel);
        Assert.Equal("Loading ...", webPage.Title);
        ((WebViewModel)webPage.ViewModel).Url = "https://localhost:5002/home";
        Assert.Equal("https://localhost:5002/home", ((UrlWebViewSource)((Microsoft.Maui.Controls.WebView)webPage.Content).Source).Url);
    }

    /// <summary>
    /// Reports a virtual Android device at version "1.0"; the store URL echoes its id.
    /// </summary>
    private class TestPlatform : IPlatformInfo
    {
        public bool IsAndroid() => true;
        public bool IsIOS() => false;
        public bool IsWindows() => false;
        public bool IsVirtual() => true;
        public string Version() => "1.0";
        public string AppName() => "TheaterApp";
        public string StoreUrl(string id) => id;
    }

    /// <summary>
    /// Runs each action at once on the calling thread, delayed ones included, returns itself for
    /// any thread and can't create timers.
    /// </summary>
    private class ImmediateDispatcher : IDispatcher, IDispatcherProvider
    {
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action) { action(); return true; }
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
        public IDispatcher GetForCurrentThread() => this;
    }

    private class FontSizes : IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 20;
    }
}

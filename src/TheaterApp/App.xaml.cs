/*
 * Sets the app up at startup by copying company branding and app flags from two configuration
 * sources into static settings, registering named page routes and opening the main page inside a
 * navigation page. Services exposes the injected provider to code that reaches it through
 * Instance.
 */
namespace TheaterApp;

using Microsoft.Extensions.Configuration;
using TheaterApp.Core;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using TheaterApp.Views;

public partial class App : Application
{
    public App(IPlatformInfo platformInfo, IServiceProvider services, IConfiguration appConfig, IConfiguration companyConfig)
    {
        InitializeComponent();
        RegisterRoutes();

        Services = services;

        // A missing key leaves its setting null, since GetValue returns the type's default.
        CompanySettings.AppTitle = companyConfig.GetValue<string>("AppTitle");
        CompanySettings.CompanyUrl = companyConfig.GetValue<string>("CompanyUrl");
        CompanySettings.StatusBarColor = companyConfig.GetValue<string>("StatusBarColor");
        CompanySettings.StatusBarStyle = companyConfig.GetValue<string>("StatusBarStyle");

        AppSettings.Version = platformInfo.Version();
        AppSettings.IsProduction = appConfig.GetValue<bool>("IsProduction");
        AppSettings.UseLocalApi = appConfig.GetValue<bool>("UseLocalApi");
        // An absent or unrecognized AppType leaves type at the enum's zero value.
        Enum.TryParse(appConfig.GetValue<string>("AppType"), out AppType type);
        AppSettings.AppType = type;

        MainPage = new AppNavPage(new MainPage());
    }

    static void RegisterRoutes()
    {
        Routing.RegisterRoute("Web", typeof(WebPage));
        Routing.RegisterRoute("Main", typeof(MainPage));
    }

    /// <summary>
    /// Null whenever Current is not an instance of this App class.
    /// </summary>
    public static App Instance => Current as App;
    public IServiceProvider Services { get; }
}

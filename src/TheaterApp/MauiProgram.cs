/*
 * Builds the MAUI app. Two embedded JSON settings files are read and handed to App, and the app
 * settings are also merged into the builder's configuration. The services, view models and pages
 * are then registered before the container is built.
 */
using System.Reflection;
using Blazored.LocalStorage;
using Blazored.Modal;
using CommunityToolkit.Maui;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TheaterApp.Core;
using TheaterApp.Core.Services;
using TheaterApp.Helpers;
using TheaterApp.Services;
using TheaterApp.ViewModels;
using TheaterApp.Views;
using VijayAnand.MauiToolkit.Core.Services;

namespace TheaterApp;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        // Read before the builder, so the UseMauiApp factory below can capture both
        // configurations.
        IConfiguration appConfig = ReadEmbeddedSettings("appsettings.json");
        IConfiguration companyConfig = ReadEmbeddedSettings("companysettings.json");

        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp(services => new App(services.GetRequiredService<IPlatformInfo>(), services, appConfig, companyConfig))
            .UseMauiCommunityToolkit();

        // Main injects IConfiguration and reads the app settings from it.
        builder.Configuration.AddConfiguration(appConfig);

        builder.Services.AddMauiBlazorWebView();
        builder.Services.AddBlazoredLocalStorage();
        builder.Services.AddBlazoredModal();
        builder.Services.AddHttpClient();

        builder.Services.AddSingleton<AppState>();
        // Scoped, unlike the singletons around it, so each scope resolves its own data store.
        builder.Services.AddScoped<IDataStore, AppDataStore>();
        builder.Services.AddSingleton<IPlatformInfo, PlatformInfo>();
        builder.Services.AddSingleton<IGeolocationService, GeolocationService>();
        builder.Services.AddSingleton<ISecureStorage, SecureStorageService>();
        builder.Services.AddSingleton<IDialogService, DialogService>();
        builder.Services.AddSingleton<INavigationService, NavigationService>();

        // Transient, so each resolution, such as ViewModelLocator's one per page, yields a new
        // instance.
        builder.Services.AddTransient<MainViewModel>();
        builder.Services.AddTransient<WebViewModel>();
        builder.Services.AddTransient<MainPage>();
        builder.Services.AddTransient<WebPage>();

        return builder.Build();
    }

    /// <summary>
    /// The resource name is the root namespace plus the file name, e.g. appsettings.json is looked
    /// up as TheaterApp.appsettings.json.
    /// </summary>
    private static IConfiguration ReadEmbeddedSettings(string fileName) =>
        new ConfigurationBuilder()
            .AddJsonStream(Assembly.GetExecutingAssembly().GetManifestResourceStream($"TheaterApp.{fileName}")!)
            .Build();
}

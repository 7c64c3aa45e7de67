// Stand-in for the phone and its BlazorWebView, which these machines lack: renders the app's Razor
// UI (TheaterApp.Core.Main) in the browser, with the Core services that MauiProgram registers and
// the device stand-ins in DeviceServices.cs.
using Blazored.LocalStorage;
using Blazored.Modal;
using Microsoft.AspNetCore.Http.HttpResults;
using TheaterApp.Core;
using TheaterApp.Core.Services;
using TheaterApp.Services;
using TheaterApp.WebHost;
using VijayAnand.MauiToolkit.Core.Services;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddBlazoredLocalStorage();
builder.Services.AddBlazoredModal();
builder.Services.AddHttpClient();

builder.Services.AddSingleton<AppState>();
builder.Services.AddScoped<IDataStore, AppDataStore>();
builder.Services.AddSingleton<IPlatformInfo, BrowserPlatformInfo>();
builder.Services.AddSingleton<IGeolocationService, SettingsGeolocationService>();
builder.Services.AddSingleton<ISecureStorage, MemorySecureStorage>();
builder.Services.AddScoped<IDialogService, BrowserDialogService>();
builder.Services.AddSingleton<INavigationService, NavigationService>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(Main).Assembly);
// As in the web view, an address that no page routes gets the app's page, and Main's router answers it.
app.MapFallback(() => new RazorComponentResult<App>());

app.Run();

// Stand-ins for the phone's device services, which these machines lack.
using System.Collections.Concurrent;
using Microsoft.JSInterop;
using TheaterApp.Core.Services;
using TheaterApp.Services;
using VijayAnand.MauiToolkit.Core.Services;
using Location = TheaterApp.Core.Models.Location;

namespace TheaterApp.WebHost;

/// <summary>A browser has no app version of its own, so AppDataStore takes the configured one.</summary>
public class BrowserPlatformInfo : IPlatformInfo
{
    public bool IsAndroid() => false;
    public bool IsIOS() => false;
    public bool IsWindows() => false;
    public bool IsVirtual() => true;
    public string Version() => "";
    public string AppName() => "TheaterApp";
    public string StoreUrl(string id) => throw new NotSupportedException("A browser has no app store.");
}

/// <summary>
/// The device position comes from the "Position" settings; the ordering by distance runs through
/// the shell's own GeolocationService.
/// </summary>
public class SettingsGeolocationService(IConfiguration configuration) : IGeolocationService
{
    private readonly GeolocationService shellService = new();

    public Task<GeoLocation> GetCurrentLocation() => Task.FromResult(configuration.GetSection("Position").Get<GeoLocation>()!);

    public Task<GeoLocation> GetCachedLocation() => GetCurrentLocation();

    public Task<List<Location>> GetLocationsByDistance(GeoLocation currentLocation, List<Location> locations) =>
        shellService.GetLocationsByDistance(currentLocation, locations);
}

/// <summary>Secure storage kept in memory for as long as the host runs.</summary>
public class MemorySecureStorage : ISecureStorage
{
    private readonly ConcurrentDictionary<string, string> values = new();

    public Task<string?> GetAsync(string key) => Task.FromResult(values.TryGetValue(key, out var value) ? value : null);
    public Task<bool> Remove(string key) => Task.FromResult(values.TryRemove(key, out _));
    public Task RemoveAll() { values.Clear(); return Task.CompletedTask; }
    public Task SetAsync(string key, string value) { values[key] = value; return Task.CompletedTask; }
}

/// <summary>Alerts shown by the browser.</summary>
public class BrowserDialogService(IJSRuntime jsRuntime) : IDialogService
{
    public Task DisplayAlertAsync(string title, string message, string cancel) =>
        jsRuntime.InvokeVoidAsync("alert", $"{title}\n\n{message}").AsTask();
}

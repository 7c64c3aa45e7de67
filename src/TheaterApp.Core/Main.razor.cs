/*
 * Root component that loads shared app state once per process before its first parameters are
 * applied. The static flag means later instances skip straight to the base call.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using TheaterApp.Core.Services;

namespace TheaterApp.Core;

public partial class Main
{
    [Parameter] public string WebLink { get; set; }
    [Inject] private IConfiguration Configuration { get; set; }
    [Inject] private IJSRuntime jsRuntime { get; set; }
    [Inject] private AppState appState { get; set; }
    [Inject] private NavigationManager navigator { get; set; }
    [Inject] private ISecureStorage secureStorage { get; set; }
    [Inject] private IDataStore dataStore { get; set; }

    private static bool isFirstTime = true;

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        if (isFirstTime)
        {
            // Network status is set first, before the nav and location loads read from the data
            // store.
            dataStore.UpdateNetworkStatus(await jsRuntime.InvokeAsync<bool>("readNetworkState"));
            appState.SetAppNav(await dataStore.GetAppNavAsync(true));
            appState.SetLocations((await dataStore.GetLocationsAsync(true)).OrderBy(l => l.Name).ToList());
            // With exactly one location, its code overrides the configured company code.
            if (appState.Locations.Count == 1)
            {
                CompanySettings.LocationCode = appState.Locations.First().Code;
            }
            // Runs after Locations is set, which it needs. An unknown or null code falls back to
            // the preferred location.
            appState.SetSelectedLocation(CompanySettings.LocationCode);
            appState.DeviceId = await dataStore.GetDeviceId();
            appState.Username = await secureStorage.GetAsync("username");
            appState.Password = await secureStorage.GetAsync("password");

            // Cleared only after every await succeeds, so an exception leaves the next call to
            // retry the whole load.
            isFirstTime = false;
        }

        await base.SetParametersAsync(parameters);
    }
}

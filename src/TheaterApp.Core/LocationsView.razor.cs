/*
 * Location picker page reached through /locations, optionally with "autolocate". Each
 * network-state change re-runs Refresh. With a single location it selects that one and goes
 * straight Home. Otherwise it may pick a location automatically, using the current selection, the
 * preferred one, or the nearest by geolocation, and redirect. If none is picked, or any step
 * throws, it loads the list sorted by name and shows it.
 */
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using VijayAnand.MauiToolkit.Core.Services;
using TheaterApp.Core.Components;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;

namespace TheaterApp.Core;

[Route("/locations/{AutoLocate?}")]
public partial class LocationsView : NetworkAwareComponent, IDisposable
{
    [Inject] private NavigationManager navigator { get; set; }
    [Inject] private IGeolocationService geolocationService { get; set; }
    [Inject] private IDataStore dataStore { get; set; }
    [Inject] private AppState appState { get; set; }
    [Inject] private INavigationService navigationService { get; set; }
    [Parameter] public string AutoLocate { get; set; }
    [CascadingParameter] public IModalService Modal { get; set; }

    private bool IsHidden { get; set; } = true;
    private bool autoRedirect { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        NetworkStateChanged += Refresh;
    }

    private async void Refresh(bool connected)
    {
        // The data store gets the connectivity flag before any data calls in this method.
        dataStore.UpdateNetworkStatus(connected);

        if (appState.Locations.Count() == 1)
        {
            Location loc = appState.Locations.First();
            appState.SetSelectedLocation(loc);
            navigator.NavigateTo((await dataStore.GetAppNavItemAsync("Home")).GetLink(loc.Code));
        }
        else
        {
            // Only the exact word "autolocate" turns on redirection, in any letter case.
            autoRedirect = !string.IsNullOrWhiteSpace(AutoLocate) && AutoLocate.ToLower() == "autolocate";
            try
            {
                // Geolocation is tried only when nothing is selected or preferred.
                Location selectedLocation = appState.SelectedLocation ?? appState.Locations.FirstOrDefault(l => l.IsPreferred);
                if (autoRedirect && selectedLocation == null)
                {
                    appState.CurrentGeoLocation = await geolocationService.GetCurrentLocation();
                    if (appState.CurrentGeoLocation != null && appState.Locations != null)
                    {
                        // The distance-ordered list replaces Locations, so the next line takes the
                        // nearest entry. An empty result makes First throw, and the catch below
                        // then shows the list.
                        List<Location> nearbyLocations = await geolocationService.GetLocationsByDistance(appState.CurrentGeoLocation, appState.Locations);
                        appState.SetLocations(nearbyLocations);
                        selectedLocation = appState.Locations.First();
                    }
                }

                if (autoRedirect && selectedLocation != null)
                {
                    appState.SetSelectedLocation(selectedLocation);
                    StateHasChanged();
                    navigator.NavigateTo((await dataStore.GetAppNavItemAsync("Home")).GetLink(selectedLocation.Code));
                }
                else
                {
                    // Reached when auto-redirect is off or no location could be chosen. It reloads
                    // the list and unhides the view.
                    List<Location> locations = await dataStore.GetLocationsAsync(false);
                    appState.SetLocations(locations.OrderBy(l => l.Name).ToList());
                    IsHidden = false;
                }
            }
            catch (Exception)
            {
                // Any failure in geolocation or navigation ends here with the same name-sorted
                // list.
                List<Location> locations = await dataStore.GetLocationsAsync(false);
                appState.SetLocations(locations.OrderBy(l => l.Name).ToList());
                IsHidden = false;
            }

            // Clearing the path makes a later Index refresh resolve its default "Index" nav item.
            appState.CurrentPath = null;
            StateHasChanged();
        }
    }

    public void Dispose() => NetworkStateChanged -= Refresh;
}

/*
 * Shared UI state for pages and components: navigation menu, page title, back button, drawer,
 * location list with its selected entry, and device credentials. Each Set method replaces one
 * value and then raises OnChanged, so subscribers re-render. Properties with public setters change
 * without raising it unless NotifyStateChanged is called. Locations must be set before any
 * location selection or preference call, since those read it directly.
 */
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;

namespace TheaterApp.Core;

public class AppState
{
    public event Action OnChanged;

    public string PreviousPage { get; private set; }
    public bool HasBackButton { get; private set; }
    public string PageTitle { get; private set; }
    public bool IsNavDrawerOpen { get; set; }
    public AppNav AppNav { get; private set; }
    public List<Location> Locations { get; private set; }
    public Location SelectedLocation { get; private set; }
    public GeoLocation CurrentGeoLocation { get; set; }
    public string CurrentPath { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string DeviceId { get; set; }

    public void CloseNavDrawer()
    {
        IsNavDrawerOpen = false;
        NotifyStateChanged();
    }

    public void SetLocations(List<Location> locations)
    {
        Locations = locations;
        NotifyStateChanged();
    }

    public void SetAppNav(AppNav appNav)
    {
        AppNav = appNav;
        NotifyStateChanged();
    }

    /// <summary>
    /// Matches the code case-insensitively: "DOWNTOWN" finds a location coded "downtown". With no
    /// match, or a null code, it falls back to the preferred location, or to null if none is
    /// preferred.
    /// </summary>
    public void SetSelectedLocation(string locationCode)
    {
        locationCode = (locationCode ?? "").ToLower();
        SelectedLocation = Locations.FirstOrDefault(l => l.Code.ToLower() == locationCode)
            ?? Locations.FirstOrDefault(l => l.IsPreferred);
        NotifyStateChanged();
    }
    /// <summary>
    /// Passing null, or nothing, picks the preferred location instead.
    /// </summary>
    public void SetSelectedLocation(Location location = null)
    {
        SelectedLocation = location ?? Locations.FirstOrDefault(l => l.IsPreferred);
        NotifyStateChanged();
    }

    /// <summary>
    /// Clears every flag first, so at most one location is preferred afterwards. Passing false
    /// leaves none preferred. Single throws unless exactly one location has the given Id.
    /// </summary>
    public void SetPreferredLocation(Location location, bool isPreferred)
    {
        Locations.ForEach(l => l.IsPreferred = false);
        Locations.Single(l => l.Id == location.Id).IsPreferred = isPreferred;
        NotifyStateChanged();
    }

    public void SetBackButtonState(bool visible)
    {
        HasBackButton = visible;
        NotifyStateChanged();
    }

    public void SetPageTitle(string title)
    {
        PageTitle = title;
        NotifyStateChanged();
    }

    public void SetPreviousPage(string page)
    {
        PreviousPage = page;
        NotifyStateChanged();
    }

    /// <summary>
    /// The null check lets this run with no subscribers.
    /// </summary>
    public void NotifyStateChanged() => OnChanged?.Invoke();
}

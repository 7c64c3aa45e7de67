/*
 * Gets the device position as a GeoLocation, either as a fresh reading or as the last known one,
 * and ranks locations by their distance in miles from a point. A fresh request stores its
 * CancellationTokenSource and sets a flag while it runs, so CancelRequest can stop it from
 * elsewhere. Both lookups return null instead of throwing when they fail.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using Location = TheaterApp.Core.Models.Location;
using Permissions = Microsoft.Maui.ApplicationModel.Permissions;

namespace TheaterApp.Services;
public class GeolocationService : IGeolocationService
{
    private CancellationTokenSource _cancelTokenSource;
    private bool _isCheckingLocation;

    public async Task<GeoLocation?> GetCurrentLocation()
    {
        GeoLocation geoLocation = null;
        try
        {
            _isCheckingLocation = true;

            // Only an explicit Denied status returns early; any other status still attempts the
            // lookup, and if that fails the exception is caught and null is returned.
            var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            if (status == PermissionStatus.Denied)
                return geoLocation;

            var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));

            // Each call gets a new source, which CancelRequest reads; the reading uses medium
            // accuracy with a 10-second timeout.
            _cancelTokenSource = new CancellationTokenSource();

            var location = await Geolocation.GetLocationAsync(request, _cancelTokenSource.Token);

            if (location != null)
            {
                Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                geoLocation = new GeoLocation();
                geoLocation.Latitude = location.Latitude;
                geoLocation.Longitude = location.Longitude;
            }
        }
        catch (Exception ex)
        {
        }
        finally
        {
            // Cleared even after a failure, so calling CancelRequest once the lookup has ended
            // does nothing.
            _isCheckingLocation = false;
        }

        return geoLocation;
    }

    /// <summary>
    /// Writes Distance onto each item passed in, then returns a new list sorted nearest first; for
    /// example, items at 3.2 and 0.8 miles come back in the order 0.8, 3.2.
    /// </summary>
    public async Task<List<Location>> GetLocationsByDistance(GeoLocation currentLocation, List<Location> locations)
    {
        var myLocation = new Microsoft.Maui.Devices.Sensors.Location(currentLocation.Latitude, currentLocation.Longitude);
        await Task.CompletedTask;
        locations.ForEach(l =>
        {
            l.Distance = myLocation.CalculateDistance(l.Latitude, l.Longitude, DistanceUnits.Miles);
        });

        return locations.OrderBy(l => l.Distance).ToList();
    }

    public async Task<GeoLocation?> GetCachedLocation()
    {
        GeoLocation geoLocation = null;
        try
        {
            // Uses the platform's cached fix without taking a new reading; the result is null when
            // no fix is cached or the call throws.
            var location = await Geolocation.Default.GetLastKnownLocationAsync();
            if (location != null)
            {
                Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                geoLocation = new GeoLocation();
                geoLocation.Latitude = location.Latitude;
                geoLocation.Longitude = location.Longitude;
            }
        }
        catch (Exception ex)
        {
        }
        return geoLocation;
    }

    public void CancelRequest()
    {
        // Cancels only while a fresh lookup is running and has not already been cancelled.
        if (_isCheckingLocation && _cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            _cancelTokenSource.Cancel();
    }
}

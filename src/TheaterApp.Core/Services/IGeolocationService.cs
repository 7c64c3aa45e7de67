/*
 * Gets the user's cached or current position and supplies locations by their distance from a given
 * position.
 */
using TheaterApp.Core.Models;

namespace TheaterApp.Core.Services
{
    public interface IGeolocationService
    {
        Task<GeoLocation> GetCachedLocation();
        Task<GeoLocation> GetCurrentLocation();
        Task<List<Location>> GetLocationsByDistance(GeoLocation currentLocation, List<Location> locations);
    }
}

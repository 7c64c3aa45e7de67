/*
 * A latitude and longitude pair used by IGeolocationService.
 */
namespace TheaterApp.Core.Services
{
    public class GeoLocation
    {

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}

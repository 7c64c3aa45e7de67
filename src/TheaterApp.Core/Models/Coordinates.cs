/*
 * A latitude and longitude pair stored as doubles, used by LocationOld.
 */
namespace TheaterApp.Core.Models
{
    public class Coordinates
    {

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

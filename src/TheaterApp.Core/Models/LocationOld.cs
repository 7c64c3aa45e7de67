/*
 * A location shape with a single address string and nested Coordinates instead of separate fields.
 * Every reference field may be null.
 */
namespace TheaterApp.Core.Models
{
    public class LocationOld
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        public string? Code { get; set; }
        public string? Address { get; set; }
        public string? Timezone { get; set; }
        public Coordinates? Coordinates { get; set; }
        public bool IsPreferred { get; set; }
    }
}

/*
 * Describes one venue: identity, address with its state, contact details, timezone, coordinates
 * and a refund exclusion flag. IsPreferred marks the location the user chose. When AppDataStore
 * sets a preference it clears the flag on every other location first. When it refreshes the list
 * from the API, it carries the flag over by Id.
 */
using System.ComponentModel.DataAnnotations;

namespace TheaterApp.Core.Models
{

    public class Location
    {

        public Guid Id { get; set; }
        public bool IsPreferred { get; set; }

        public string Code { get; set; } = null!;

        public string Name { get; set; } = null!;
        public string Address1 { get; set; } = null!;
        public string Address2 { get; set; } = "";
        public string City { get; set; } = null!;

        public string StateCode { get; set; } = null!;
        public State State { get; set; } = null!;

        public string PostalCode { get; set; } = null!;

        public string TimezoneId { get; set; } = null!;
        public bool IsExcludedFromRefunds { get; set; }

        public string PhoneNumber { get; set; } = null!;
        public string PhoneNumber2 { get; set; } = null!;
        public string PhoneNumber3 { get; set; } = null!;
        public string Email { get; set; } = null!;
        public string Description { get; set; } = null!;
        public string ExternalHref { get; set; } = null!;
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public double Distance { get; set; }


       
    }
}

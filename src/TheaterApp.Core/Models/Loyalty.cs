/*
 * Loyalty sign-in credentials carried inside a Message; both fields may be null.
 */
namespace TheaterApp.Core.Models
{
    public class Loyalty
    {
        public string? Username { get; set; }
        public string? Password { get; set; }
    }
}

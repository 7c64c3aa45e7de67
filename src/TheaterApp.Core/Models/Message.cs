/*
 * Payload sent from JavaScript. Action decides whether AppDataStore uses Loyalty or Purchase.
 */
namespace TheaterApp.Core.Models
{
    public class Message
    {
        public string? Action { get; set; }
        public Loyalty? Loyalty { get; set; }
        public Purchase? Purchase { get; set; } 
    }
}

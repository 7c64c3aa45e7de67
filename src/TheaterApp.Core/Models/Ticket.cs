/*
 * One ticket line in a purchase: name, quantity, price and tax.
 */
namespace TheaterApp.Core.Models
{
    public class Ticket
    {
        public string? Name { get; set; }
        public int Quantity { get; set; }
        public double Price { get; set; }
        public double Tax { get; set; }
    }
}

/*
 * Record of one completed ticket purchase: performance, location, seats, tickets, and money
 * amounts stored as doubles. Before saving, AppDataStore HTML-decodes FeatureName and Auditorium.
 * It keeps only purchases whose OccurredAt falls within the last year.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TheaterApp.Core.Models
{
    public class Purchase
    {
        public string? Auditorium { get; set; }
        public string? AuthorizationCode { get; set; }
        public string? ConfirmationNumber { get; set; }
        public string? Location { get; set; }
        /// <summary>
        /// Pruning compares this value against DateTime.Now, so its kind and time zone affect which
        /// purchases are kept.
        /// </summary>
        public DateTime OccurredAt { get; set; }
        public string? FeatureCode { get; set; }
        public string? FeatureName { get; set; }
        public string? Poster { get; set; }
        public string? PerformanceCode { get; set; }
        public DateTime PerformanceStart { get; set; }
        public double ServiceCharge { get; set; }
        public double Gratuity { get; set; }
        public double Subtotal { get; set; }
        public double Tax { get; set; }
        public double Total { get; set; }
        public string? UserId { get; set; } 

        public string[]? Seats { get; set; }
        public Ticket[]? Tickets { get; set; }
        public bool VipPurchased { get; set; }

}
}

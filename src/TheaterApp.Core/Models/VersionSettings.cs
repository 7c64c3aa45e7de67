/*
 * Update rules fetched from the app API and cached in local storage: a minimum version, a
 * force-update flag and store ids.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TheaterApp.Core.Models
{
    public class VersionSettings
    {
        public float MinimumUpdateVersion { get; set; }
        public bool ShouldForceUpdate { get; set; }
        public string? AppleId { get; set; }
        public string? GoogleId { get; set; }

    }
}

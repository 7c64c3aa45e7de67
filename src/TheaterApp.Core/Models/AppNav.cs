/*
 * Navigation settings for one app type: flags that hide parts of the navigation UI, plus the set
 * of nav items. The constructor starts the item collection empty, so a new instance has no null
 * collection.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TheaterApp.Core.Models
{
    public class AppNav
    {
        public AppNav()
        {
            AppNavItems = new HashSet<AppNavItem>();
        }

        [Required]
        [Column(TypeName = "nvarchar(32)")]
        public AppType AppType { get; set; }
        public bool HideHamburger { get; set; }
        public bool HideMoreTab { get; set; }
        public bool HideLocationSelector { get; set; }
        public ICollection<AppNavItem> AppNavItems { get; set; }

    }
}

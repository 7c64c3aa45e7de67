/*
 * One navigation entry with display text, paths and separate sort orders for tab and drawer,
 * optionally nested under a parent item. GetLink picks the route to navigate to. GetUrl extracts
 * an embedded ?url= target. Both either substitute or drop the selected location code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Web;

namespace TheaterApp.Core.Models
{
    public class AppNavItem
    {
        public Guid AppNavId { get; set; } = Guid.Empty;
        public AppNav? AppNav { get; set; }

        [Required, StringLength(32), Display(Name = "Code")]
        public string Code { get; set; } = null!;
        [Required, StringLength(32), Display(Name = "Text")]
        public string Text { get; set; } = null!;
        [Required, StringLength(128), Display(Name = "Path")]
        public string Path { get; set; } = null!;

        [StringLength(128), DisplayFormat(ConvertEmptyStringToNull = false), Display(Name = "PathWithoutLocation")]
        [NotNull]
        public string? PathWithoutLocation { get; set; }

        [StringLength(128), DisplayFormat(ConvertEmptyStringToNull = false), Display(Name = "Class")]
        [NotNull]
        public string? Class { get; set; }
        [StringLength(128), DisplayFormat(ConvertEmptyStringToNull = false), Display(Name = "Image")]
        [NotNull]
        public string? Image { get; set; }
        public int SortOrderTab { get; set; }
        public int SortOrderDrawer { get; set; }
        public Guid? ParentId { get; set; }
        public AppNavItem? Parent { get; set; }
        [ForeignKey("ParentId"), Display(Name = "SubNavItems")]
        public ICollection<AppNavItem>? SubNavItems { get; set; }
        public string GetLink(string selectedLocationCode = "")
        {
            // When no location is selected, PathWithoutLocation is used if it is non-blank;
            // otherwise Path is used.
            var link = string.IsNullOrWhiteSpace(selectedLocationCode) && !string.IsNullOrWhiteSpace(this.PathWithoutLocation) ? this.PathWithoutLocation : this.Path;

            // Any link that starts with web, in any letter case, is replaced by a Web route
            // carrying the code, the URL-encoded current time and the location code, for example
            // Web/tix/<encoded time>/dal.
            link = link.ToLower().StartsWith("web") ? $"Web/{this.Code}/{HttpUtility.UrlEncode(DateTime.Now.ToString())}/{selectedLocationCode}" : link;

            return link;
        }

        public string GetUrl(string selectedLocationCode = "")
        {
            // Takes everything after the first ?url= marker, or an empty string when there is
            // none. PathWithoutLocation must be non-null at this point.
            var url = this.Path.Contains("?url=") ? this.Path.Substring(this.Path.IndexOf("?url=") + 5) : "";
            var urlWithoutLocation = this.PathWithoutLocation.Contains("?url=") ? this.PathWithoutLocation.Substring(this.PathWithoutLocation.IndexOf("?url=") + 5) : "";

            url = string.IsNullOrWhiteSpace(selectedLocationCode) && !string.IsNullOrWhiteSpace(urlWithoutLocation) ? urlWithoutLocation : url;

            // Without a location, {l} segments are removed, so a/{l}/b becomes a/b. With location
            // dal, each {l} becomes dal, giving a/dal/b.
            url = string.IsNullOrWhiteSpace(selectedLocationCode) ? url.Replace("{l}/", "").Replace("/{l}", "") : url.Replace("{l}", selectedLocationCode);


            return url;
        }
    }
}

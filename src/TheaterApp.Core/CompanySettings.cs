/*
 * Per-company static settings, including a base URL that depends on AppSettings.IsProduction.
 */
namespace TheaterApp.Core;

public static class CompanySettings
{
    public static string AppTitle { get; set; }
    public static string CompanyUrl { get; set; }
    public static string LocationCode { get; set; }
    public static string StatusBarColor { get; set; }
    public static string StatusBarStyle { get; set; }
    public static string BaseUrl 
    { 
        get
        {
            // Production uses the company host as given.
            if (AppSettings.IsProduction)
            {
                return $@"https://{ CompanyUrl }/";
            }
            else
            {
                // Drops the text from the last dot onward and appends "staging" to the rest:
                // "grand.org" becomes "grandstaging" on the staging host. A CompanyUrl with no dot
                // makes LastIndexOf return -1, and Substring then throws.
                string subdomain = CompanyUrl.Substring(0, CompanyUrl.LastIndexOf("."));
                return $@"https://{ subdomain }staging.venue-hosting.example/";
            }
        }
        private set { }
    }
}

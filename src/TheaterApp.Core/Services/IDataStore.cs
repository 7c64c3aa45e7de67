/*
 * Contract for the app data store: locations, navigation and version settings that are cached and
 * refreshed, purchases saved locally, and a device id. UpdateNetworkStatus decides whether refresh
 * calls reach the network.
 */
using TheaterApp.Core.Models;

namespace TheaterApp.Core.Services
{
    public interface IDataStore
    {
        void UpdateNetworkStatus(bool connected);
        Task<List<Location>> GetLocationsAsync(bool forceRefresh = false);
        Task SetPreferredLocation(Location locationToSetPreferred, bool isPreferred);
        Task<AppNav> GetAppNavAsync(bool forceRefresh = false);
        Task<AppNavItem> GetAppNavItemAsync(string name);
        Task<VersionSettings> GetVersionSettingsAsync();
        Task UpdatePurchases(Purchase purchase);
        Task<List<Purchase>> GetPurchases();
        Task<string> GetDeviceId();
    }
}

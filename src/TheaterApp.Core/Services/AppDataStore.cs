using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using TheaterApp.Core.Models;
using TheaterApp.Core.Helpers;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Web;

namespace TheaterApp.Core.Services
{
    public class AppDataStore : IDataStore
    {
        private readonly HttpClient _httpClient;
        private readonly ILocalStorageService _localStorage;
        private readonly ISecureStorage _secureStorage;
        private readonly AppState _appState;
        
        private bool hasNetworkConnection = false;
        private readonly IPlatformInfo _platformInfo;

        public void UpdateNetworkStatus(bool connected)
        {
            this.hasNetworkConnection = connected;
        }
        public AppDataStore(IPlatformInfo platformInfo, IHttpClientFactory clientFactory, ILocalStorageService localStorage, NavigationManager navigator, IConfiguration configuration, ISecureStorage secureStorage, AppState appState)
        {
            if (string.IsNullOrWhiteSpace(AppSettings.Version))
            {
                var uri = new Uri(navigator.Uri);
                var subdomainBreakdown = uri.Host.Split("-");


                CompanySettings.CompanyUrl = subdomainBreakdown[0].Contains("localhost") ? configuration["CompanyUrl"] : subdomainBreakdown[0] + "." + subdomainBreakdown[1];
                CompanySettings.AppTitle = configuration["AppTitle"];


                AppSettings.Version = !string.IsNullOrWhiteSpace(platformInfo.Version()) ? platformInfo.Version() : configuration["Version"];
                AppSettings.IsProduction = bool.Parse(configuration["IsProduction"]);
                AppSettings.UseLocalApi = bool.Parse(configuration["UseLocalApi"]);

                Enum.TryParse<AppType>(subdomainBreakdown[0].Contains("localhost") ? configuration["AppType"] : subdomainBreakdown[2].ToLower().StartsWith("kiosk.") ? "1" : "0", out AppType appType);

                AppSettings.AppType = appType;

                var locationCode = subdomainBreakdown[0].Contains("localhost") ? configuration["LocationCode"] : HttpUtility.ParseQueryString(uri.Query).Get("l") ?? "";
                CompanySettings.LocationCode = (AppSettings.AppType == AppType.Kiosk) ? locationCode : "";
            }

            _platformInfo = platformInfo;
            _httpClient = clientFactory.CreateClient();
            _httpClient.BaseAddress = AppSettings.UseLocalApi ? new Uri("https://localhost:5002/") : new Uri(CompanySettings.BaseUrl);
            _httpClient.Timeout = TimeSpan.FromSeconds(5);
            _localStorage = localStorage;
            _appState = appState;
            _secureStorage = secureStorage;
        }

        static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        public async Task<List<Location>> GetLocationsAsync(bool forceRefresh = false)
        {
            List<Location>? locations = null;
            Location? selectedLocation = null;
            if (await _localStorage.ContainKeyAsync(Constants.LocalStorage.Locations))
            {
                locations = await _localStorage.GetItemAsync<List<Location>>(Constants.LocalStorage.Locations);
                selectedLocation = locations?.FirstOrDefault(l => l.IsPreferred);
            }

            if (hasNetworkConnection)
            {
                if (forceRefresh || locations == null)
                {
                    try
                    {
                        locations = Serializer.ToObject<List<Location>>(await _httpClient.GetStringAsync("app/Locations"));
                        if (selectedLocation != null)
                        {
                            var newSelectedLocation = locations.FirstOrDefault(l => l.Id == selectedLocation.Id);
                            if (newSelectedLocation != null)
                            {
                                newSelectedLocation.IsPreferred = true;
                            }
                        }
                        await _localStorage.SetItemAsync(Constants.LocalStorage.Locations, locations);

                    }
                    catch (Exception ex)
                    {
#if DEBUG
                        Console.WriteLine(ex);
#endif
                    }
                }
            }

            return locations!;


        }

        public async Task<AppNav> GetAppNavAsync(bool forceRefresh = false)
        {
            AppNav? appNav = null;
            try
            {
                await _semaphoreSlim.WaitAsync();

                try
                {
                    if (await _localStorage.ContainKeyAsync(Constants.LocalStorage.AppNav))
                    {
                        appNav = await _localStorage.GetItemAsync<AppNav>(Constants.LocalStorage.AppNav);
                    }
                }
                catch (Exception ex)
                {
                    await _localStorage.RemoveItemAsync(Constants.LocalStorage.AppNav);
#if DEBUG
                Console.WriteLine(ex);
#endif
                }
                

                if (hasNetworkConnection)
                {
                    if (forceRefresh || appNav == null)
                    {
                        try
                        {
                            var apiNav = Serializer.ToObject<AppNav>(await _httpClient.GetStringAsync($"app/AppNav?AppType={AppSettings.AppType}&AppVer={_platformInfo.Version()}"));
                            if (apiNav != null && apiNav.AppNavItems.Count() > 0)
                            {

                                appNav = apiNav;
                                await _localStorage.SetItemAsync(Constants.LocalStorage.AppNav, appNav);
                            }

                        }
                        catch (Exception ex)
                        {
#if DEBUG
                            Console.WriteLine(ex);
#endif
                        }
                    }
                }
                
            }
            finally {
                _semaphoreSlim.Release();
            }
            

            return appNav ?? new AppNav();

        }

        public async Task<AppNavItem> GetAppNavItemAsync(string name)
        {
            name = name.ToLower();
            return (await GetAppNavAsync()).AppNavItems.FirstOrDefault(i => i.Code.ToLower() == name) ?? new AppNavItem();
        }

        public async Task SetPreferredLocation(Location locationToUpdate, bool isPreferred)
        {
            var locations = await GetLocationsAsync();
            var selectedLocation = locations?.SingleOrDefault(l => l.Id == locationToUpdate.Id);
            if (selectedLocation != null)
            {
                locations.ToList().ForEach(l => l.IsPreferred = false);
                selectedLocation.IsPreferred = isPreferred;
                await _localStorage.SetItemAsync(Constants.LocalStorage.Locations, locations);

            }

        }

        public async Task UpdatePurchases(Purchase purchase)
        {
            purchase.FeatureName = HttpUtility.HtmlDecode(purchase.FeatureName);
            purchase.Auditorium = HttpUtility.HtmlDecode(purchase.Auditorium);

            var purchases = await GetPurchases();
            purchases.Add(purchase);
            purchases = purchases.Where(p => p.OccurredAt > DateTime.Now.AddYears(-1)).ToList();
            try
            {
                await _localStorage.SetItemAsync(Constants.LocalStorage.Purchases, purchases);
            }
            catch (Exception ex)
            {
#if DEBUG
                Console.WriteLine(ex);
#endif
            }
            
        }

        public async Task<List<Purchase>> GetPurchases()
        {

            List<Purchase> purchases = new List<Purchase>();
            if (await _localStorage.ContainKeyAsync(Constants.LocalStorage.Purchases))
            {
                purchases = await _localStorage.GetItemAsync<List<Purchase>>(Constants.LocalStorage.Purchases);
            }

            return purchases;

        }

        public async Task<string> GetDeviceId()
        {
            var deviceId = await _secureStorage.GetAsync("deviceid");

            if (string.IsNullOrWhiteSpace(deviceId))
            {
                deviceId = Guid.NewGuid().ToString();
                await _secureStorage.SetAsync("deviceid", deviceId);
            }

            return deviceId;
        }


        [JSInvokable]
        public async Task<string> ProcessMessageAsync(string messageString)
        {
            Message message = Serializer.ToObject<Message>(messageString);

            switch (message.Action)
            {
                case "loyalty.signout":
                    await _secureStorage.Remove("password");
                    _appState.Password = null;
                    break;
                case "loyalty.signin":
                    await _secureStorage.SetAsync("username", message.Loyalty.Username);
                    _appState.Username = message.Loyalty.Username;
                    await _secureStorage.SetAsync("password", message.Loyalty.Password);
                    _appState.Password = message.Loyalty.Password;
                    break;
                case "purchase.complete":
                    await UpdatePurchases(message.Purchase);
                    break;
                
                default:
#if DEBUG
                    Console.WriteLine(message.Action);
#endif
                    break;
            }

            return Serializer.ToJson(message);
        }

        public async Task<VersionSettings> GetVersionSettingsAsync()
        {
            var versionSettings = new VersionSettings();

            if (await _localStorage.ContainKeyAsync(Constants.LocalStorage.VersionSettings))
            {
                versionSettings = await _localStorage.GetItemAsync<VersionSettings>(Constants.LocalStorage.VersionSettings);
            }

            if (hasNetworkConnection)
            {
                try
                {
                    versionSettings = Serializer.ToObject<VersionSettings>(await _httpClient.GetStringAsync("app/versionsettings"));
                    if (versionSettings != null)
                    {
                        await _localStorage.SetItemAsync(Constants.LocalStorage.VersionSettings, versionSettings);
                    }

                }
                catch (Exception ex)
                {
#if DEBUG
                    Console.WriteLine(ex);
#endif
                }
            }

            return versionSettings;

        }
    }
}

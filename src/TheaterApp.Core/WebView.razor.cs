/*
 * Shows a remote app page inside an iframe, chosen by the Path route segment. Initialization
 * subscribes to network and appState changes and hands the data store to page script through an
 * object reference. Each time parameters are set, the component asks script for the network state
 * and runs Refresh. When online, Refresh rebuilds the iframe URL; when offline, it shows an alert.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using TheaterApp.Core;
using TheaterApp.Core.Models;
using TheaterApp.Core.Services;
using VijayAnand.MauiToolkit.Core.Services;
using Microsoft.Extensions.Configuration;
using Blazored.LocalStorage;
using System.Net.Http;
using System.Web;

namespace TheaterApp.Core;

[Route("/web/{Path}/{CurrentDateTime}/{LocationCode?}")]
public class WebView : NetworkAwareComponent, IDisposable
{
    [Inject] IConfiguration? configuration { get; set; }
    [Inject] ILocalStorageService? localStorage { get; set; }
    [Inject] IHttpClientFactory? clientFactory { get; set; }
    [Inject] IJSRuntime? jsRuntime { get; set; }
    [Inject] ISecureStorage secureStorage { get; set; } = default!;
    [Inject] IDialogService dialogService { get; set; } = default!;
    [Inject] protected NavigationManager navigator { get; set; } = default!;
    [Inject] protected IGeolocationService geolocationService { get; set; } = default!;
    [Inject] protected IDataStore dataStore { get; set; } = default!;
    [Inject] protected AppState appState { get; set; } = default!;
    [Inject] protected INavigationService navigationService { get; set; } = default!;

    [Parameter]
    public string? Path { get; set; } = "";

    [Parameter]
    public string? LocationCode { get; set; } = "";

    [Parameter]
    public string? CurrentDateTime { get; set; } = "";

    private string? iframeUrl;
    private DotNetObjectReference<IDataStore>? dataStoreReference;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "iframe");
        builder.AddAttribute(1, "class", "responsive-iframe");
        builder.AddAttribute(2, "src", iframeUrl);
        builder.AddAttribute(3, "frameborder", "0");
        builder.AddAttribute(4, "allowfullscreen");
        builder.AddAttribute(5, "marginheight", "0");
        builder.AddAttribute(6, "marginwidth", "0");
        builder.AddAttribute(7, "height", "800px");
        builder.AddAttribute(8, "width", "100%");
        builder.AddAttribute(9, "scrolling", "auto");
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        base.OnInitialized();

        NetworkStateChanged += Refresh;
        appState.OnChanged += StateHasChanged;

        // A DotNetObjectReference lets script call the store's JSInvokable members. It is kept in
        // dataStoreReference so Dispose can release it.
        await jsRuntime.InvokeAsync<object>("passInstanceOfDataStore", dataStoreReference = DotNetObjectReference.Create(dataStore));
        await Task.CompletedTask;
    }

    async void Refresh(bool connected)
    {
        if (connected)
        {
            // A location code from the route is applied only when none is selected yet, so an
            // existing selection takes precedence over the URL.
            if (appState.SelectedLocation == null && !string.IsNullOrWhiteSpace(LocationCode))
            {
                appState.SetSelectedLocation(LocationCode);
            }

            string appUrl = (await dataStore.GetAppNavItemAsync(Path)).GetUrl(appState.SelectedLocation?.Code);
            // The extra parameters are appended with & when the app URL already has a query, and
            // with ? otherwise: a/b becomes a/b?appVer=..., while a/b?x=1 becomes
            // a/b?x=1&appVer=....
            char separator = appUrl.Contains("?") ? '&' : '?';

            string? baseUrl = AppSettings.UseLocalApi ? "https://localhost:5002/" : CompanySettings.BaseUrl;

            // refreshDate takes the current time, so each refresh yields a different src and the
            // iframe reloads even when nothing else changed.
            iframeUrl = $"{baseUrl}{appUrl}{separator}appVer={AppSettings.Version}&deviceId={appState.DeviceId}&username={HttpUtility.UrlEncode(appState.Username)}&password={HttpUtility.UrlEncode(appState.Password)}&refreshDate={HttpUtility.UrlEncode(DateTime.Now.ToString())}";

            StateHasChanged();
        }
        else
        {
            // Offline, iframeUrl keeps its last value, so any page loaded earlier stays in place.
            await dialogService.DisplayAlertAsync(CompanySettings.AppTitle, "Network connection is required.", "OK");
        }

        // CurrentPath is updated in both branches, falling back to an empty string when Path is
        // null.
        appState.CurrentPath = Path ?? "";
    }

    protected override async Task OnParametersSetAsync()
    {
        // Connectivity is read from script on every parameter change, so any new route segment
        // rebuilds the URL.
        bool isConnected = await jsRuntime.InvokeAsync<bool>("readNetworkState");
        Refresh(isConnected);
    }

    public void Dispose()
    {
        NetworkStateChanged -= Refresh;
        appState.OnChanged -= StateHasChanged;
        // Disposing the reference releases the script-side handle to the store. The null check
        // covers disposal before initialization has created it.
        dataStoreReference?.Dispose();
    }

    protected async void onbuttonclick(double zoom, int pan, MouseEventArgs args)
    {
        await jsRuntime.InvokeAsync<object>("postIFrameMessage", "This is a test");
    }

    [JSInvokable]
    public static Task<int[]> ReturnArrayAsync()
    {
        return Task.FromResult(new int[] { 1, 2, 3 });
    }
}

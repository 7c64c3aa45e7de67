/*
 * Landing page that redirects as soon as network state is reported. It subscribes to
 * NetworkStateChanged on init and removes the handler in Dispose.
 */
using Microsoft.AspNetCore.Components;
using TheaterApp.Core.Services;

namespace TheaterApp.Core;

[Route("/")]
[Route("/index")]
public partial class Index : NetworkAwareComponent
{
    [Inject] private NavigationManager navigator { get; set; }
    [Inject] private IDataStore dataStore { get; set; }
    [Inject] private AppState appState { get; set; }
    [CascadingParameter] public string WebLink { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        NetworkStateChanged += Refresh;
    }

    private async void Refresh(bool connected)
    {
        // A missing link, "/" or "index" is replaced by the nav item for CurrentPath (or "Index"
        // when that is blank), resolved for the selected location's code. Any other WebLink is
        // used as given.
        WebLink = WebLink == null || WebLink == "/" || WebLink == "index"
            ? (await dataStore.GetAppNavItemAsync(string.IsNullOrWhiteSpace(appState.CurrentPath) ? "Index" : appState.CurrentPath)).GetLink(appState.SelectedLocation?.Code)
            : WebLink;

        // A null link becomes "", so navigation goes to the base address.
        navigator.NavigateTo(WebLink ?? "");
        StateHasChanged();
    }

    public void Dispose() => NetworkStateChanged -= Refresh;
}

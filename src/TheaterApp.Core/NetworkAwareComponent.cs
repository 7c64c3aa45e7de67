using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace TheaterApp.Core;

/// <summary>
/// Base of the pages that load their data when the network state is known: NetworkStateChanged
/// fires once with the browser's online state after the first render, then on each change.
/// </summary>
public class NetworkAwareComponent : Component
{
    [Inject] private IJSRuntime networkJsRuntime { get; set; }

    public event Action<bool> NetworkStateChanged;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        if (firstRender)
        {
            // The script keeps only the latest page's reference and calls it back on each change.
            OnNetworkStateChanged(await networkJsRuntime.InvokeAsync<bool>("watchNetworkState", DotNetObjectReference.Create(this)));
        }
    }

    [JSInvokable]
    public void OnNetworkStateChanged(bool connected) => NetworkStateChanged?.Invoke(connected);
}

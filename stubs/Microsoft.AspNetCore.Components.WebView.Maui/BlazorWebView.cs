// Stand-in for the Microsoft.AspNetCore.Components.WebView.Maui package, which the package
// registry does not serve. The phone's web view is a host these machines lack: this view holds the
// host page and root components, and decides where a followed link opens through the UrlLoading
// event. Rendering goes to the served Microsoft.AspNetCore.Components.WebView package, whose
// services AddMauiBlazorWebView registers.
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.WebView;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Microsoft.AspNetCore.Components.WebView
{
    public enum UrlLoadingStrategy
    {
        OpenExternally,
        OpenInWebView,
        CancelLoad
    }

    public class UrlLoadingEventArgs : EventArgs
    {
        public UrlLoadingEventArgs(Uri url, UrlLoadingStrategy urlLoadingStrategy)
        {
            Url = url;
            UrlLoadingStrategy = urlLoadingStrategy;
        }

        public Uri Url { get; }

        public UrlLoadingStrategy UrlLoadingStrategy { get; set; }
    }
}

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    public class RootComponent
    {
        public string? Selector { get; set; }

        public Type? ComponentType { get; set; }
    }

    public class BlazorWebView : View
    {
        /// <summary>The origin that the host page is served from inside the app.</summary>
        public static readonly Uri AppOrigin = new("https://0.0.0.0/");

        public string? HostPage { get; set; }

        public ObservableCollection<RootComponent> RootComponents { get; } = new();

        public event EventHandler<UrlLoadingEventArgs>? UrlLoading;

        /// <summary>
        /// Called when a link is followed: the app's own pages open in the view and others outside
        /// it, unless a UrlLoading handler chooses otherwise.
        /// </summary>
        public UrlLoadingStrategy FollowLink(Uri url)
        {
            var args = new UrlLoadingEventArgs(url, AppOrigin.IsBaseOf(url) ? UrlLoadingStrategy.OpenInWebView : UrlLoadingStrategy.OpenExternally);
            UrlLoading?.Invoke(this, args);
            return args.UrlLoadingStrategy;
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class BlazorWebViewServiceCollectionExtensions
    {
        public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services) => services.AddBlazorWebView();
    }
}

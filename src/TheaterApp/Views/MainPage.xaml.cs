using CommunityToolkit.Maui.Behaviors;
using TheaterApp.ViewModels;
using TheaterApp.Core;

namespace TheaterApp.Views;

public partial class MainPage
{
	public MainPage()
	{
		InitializeComponent();

		// Keep selected links inside the app
		_blazorWebView.UrlLoading += (sender, urlLoadingEventArgs) =>
		{
			// Lower-casing here only normalises the host; the domain checks below compare ignoring
			// case anyway.
			string host = urlLoadingEventArgs.Url.Host.ToLower();
			
			// Open the URL in the WebView instead of the device's default browser if URL is google.com or matches the Urls set in your Company Settings
			if (urlLoadingEventArgs.Url.Scheme != "mailto" && !urlLoadingEventArgs.Url.Query.Contains("utm_source=app"))
			{
				// Anything not matched keeps the WebView's default strategy, so only these hosts
				// are forced in-app. Mailto links and URLs tagged utm_source=app are never forced.
				if (IsHostOrSubdomain(host, "google.com")
				|| IsHostOrSubdomain(host, "youtube.com")
				|| (IsHostOrSubdomain(host, CompanySettings.CompanyUrl)
				|| (IsHostOrSubdomain(host, "vendorsite.example"))
				|| host.StartsWith("app.")
				|| host.StartsWith("kiosk.")))
				{
					urlLoadingEventArgs.UrlLoadingStrategy = Microsoft.AspNetCore.Components.WebView.UrlLoadingStrategy.OpenInWebView;
				}
			}
		};
	}

	private static bool IsHostOrSubdomain(string host, string domain)
	{
		if (string.IsNullOrEmpty(domain))
			return false;

		// A leading dot is dropped, so ".google.com" matches like "google.com". The "." prefix in
		// EndsWith stops "notgoogle.com" from matching.
		domain = domain.TrimStart('.');
		return host.Equals(domain, StringComparison.OrdinalIgnoreCase)
			|| host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();

		// Set the Status Bar Color and Style
		statusBar.StatusBarColor = Color.FromArgb(CompanySettings.StatusBarColor);
		// A style name that fails to parse falls back to LightContent.
		statusBar.StatusBarStyle = Enum.TryParse(CompanySettings.StatusBarStyle, out CommunityToolkit.Maui.Core.StatusBarStyle statusBarStyle) ? statusBarStyle : CommunityToolkit.Maui.Core.StatusBarStyle.LightContent;
	}
}

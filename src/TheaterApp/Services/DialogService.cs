using VijayAnand.MauiToolkit.Core.Services;

namespace TheaterApp.Services;

/// <summary>
/// Shows alerts on the app's current page.
/// </summary>
public class DialogService : IDialogService
{
    public Task DisplayAlertAsync(string title, string message, string cancel) =>
        MainThread.InvokeOnMainThreadAsync(() => Application.Current!.Windows[0].Page!.DisplayAlertAsync(title, message, cancel));
}

/// <summary>
/// The navigation service that the Razor pages inject; they call none of its members.
/// </summary>
public class NavigationService : INavigationService
{
}

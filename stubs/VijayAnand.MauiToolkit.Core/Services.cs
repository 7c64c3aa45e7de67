// Stand-in for the VijayAnand.MauiToolkit.Core package, which the package registry does not
// serve: the service contracts that TheaterApp injects, with only the members it calls. Each host
// registers its own implementation.
namespace VijayAnand.MauiToolkit.Core.Services;

public interface IDialogService
{
    Task DisplayAlertAsync(string title, string message, string cancel);
}

public interface INavigationService
{
}

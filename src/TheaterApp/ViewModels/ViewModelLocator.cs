/*
 * Setting the attached property to true runs the change callback. The callback maps the page's
 * type name to a view model type in the same assembly and resolves that type from
 * App.Instance.Services. It then ties the view model to the page.
 */
using Microsoft.Extensions.DependencyInjection;
using TheaterApp.Views;

namespace TheaterApp.ViewModels;

/// <summary>
/// With AutoWireViewModel set, the page TheaterApp.Views.XPage gets TheaterApp.ViewModels.XViewModel
/// from the app's services as its binding context, initialized each time the page appears.
/// </summary>
public static class ViewModelLocator
{
    public static readonly BindableProperty AutoWireViewModelProperty =
        BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutoWireViewModelChanged);

    public static bool GetAutoWireViewModel(BindableObject bindable) => (bool)bindable.GetValue(AutoWireViewModelProperty);

    public static void SetAutoWireViewModel(BindableObject bindable, bool value) => bindable.SetValue(AutoWireViewModelProperty, value);

    private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Non-pages and a false value do nothing, and turning the flag off later unwires nothing.
        if (bindable is not Page page || !(bool)newValue)
        {
            return;
        }

        string viewName = page.GetType().FullName!;
        // Example: TheaterApp.Views.WebPage becomes TheaterApp.ViewModels.WebPage, loses its last
        // four characters and gains ViewModel, giving TheaterApp.ViewModels.WebViewModel; the
        // slice assumes the name ends in Page.
        string viewModelName = viewName.Replace(".Views.", ".ViewModels.")[..^"Page".Length] + "ViewModel";
        Type viewModelType = page.GetType().Assembly.GetType(viewModelName)!;
        var viewModel = (IViewModel)App.Instance.Services.GetRequiredService(viewModelType);

        page.BindingContext = viewModel;
        if (page is MauiPage mauiPage)
        {
            mauiPage.ViewModel = (ViewModelBase)viewModel;
        }
        page.Appearing += async (sender, args) => await viewModel.InitializeAsync(new Dictionary<string, object>());
    }
}

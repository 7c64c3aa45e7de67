using TheaterApp.ViewModels;

namespace TheaterApp.Views;

public partial class MauiPage
{
    public MauiPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The view model that ViewModelLocator wires; the XAML binds against ViewModelBase too.
    /// </summary>
    public ViewModelBase ViewModel { get; set; }
}

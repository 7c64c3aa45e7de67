using TheaterApp.ViewModels;

namespace TheaterApp.Views;

public partial class MauiPage
{
    public MauiPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Declared as BaseViewModel, while the XAML binds against ViewModelBase.
    /// </summary>
    public BaseViewModel ViewModel { get; set; }
}

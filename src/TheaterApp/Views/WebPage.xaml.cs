/*
 * Code-behind for WebPage; the constructor only loads its XAML.
 */
namespace TheaterApp.Views;

public partial class WebPage
{
    public WebPage()
    {
        InitializeComponent();
    }
}

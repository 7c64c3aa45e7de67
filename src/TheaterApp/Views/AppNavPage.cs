namespace TheaterApp.Views;

/// <summary>
/// The navigation page that App wraps MainPage in.
/// </summary>
public class AppNavPage : NavigationPage
{
    public AppNavPage(Page root) : base(root)
    {
    }
}

/*
 * Main page's view model, titled from CompanySettings.AppTitle, with the data store passed to its
 * base.
 */
using TheaterApp.Core;
using TheaterApp.Core.Services;

namespace TheaterApp.ViewModels;

public partial class MainViewModel : ViewModelBase
{
    public MainViewModel(IDataStore dataStore) : base(dataStore)
    {
        Title = CompanySettings.AppTitle;
    }
}

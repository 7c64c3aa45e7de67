/*
 * View model for a web page; it shows a placeholder title and, when initialized, reports the
 * current connectivity to the data store.
 */
using TheaterApp.Core.Services;
using CommunityToolkit.Mvvm.Input;
using TheaterApp.Core.Models;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;

namespace TheaterApp.ViewModels;
public partial class WebViewModel : ViewModelBase
{
    [ObservableProperty]
    private string url = string.Empty;

    public WebViewModel(IDataStore dataStore) : base(dataStore)
    {
        Title = "Loading ...";
    }

    public async override Task InitializeAsync(IDictionary<string, object> parameters)
    {
        await base.InitializeAsync(parameters);
        // Passes true only for full Internet access; constrained, local-only or no access all pass
        // false.
        DataStore.UpdateNetworkStatus(Microsoft.Maui.Networking.Connectivity.NetworkAccess == Microsoft.Maui.Networking.NetworkAccess.Internet);
    }
}

namespace TheaterApp.ViewModels;
/// <summary>
/// Every screen model exposes a bindable title and an async setup that receives navigation
/// parameters.
/// </summary>
public interface IViewModel
{
    /// <summary>
    /// Title parameter
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Async Initialize
    /// </summary>
    /// <param name="parameters">First object is the query parameter as IDictionary.</param>
    /// <returns></returns>
    Task InitializeAsync(IDictionary<string, object> parameters);
}

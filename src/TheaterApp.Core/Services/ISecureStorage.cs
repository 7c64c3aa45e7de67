/*
 * Async string key-value store; AppDataStore keeps loyalty credentials and the device id here.
 */
namespace TheaterApp.Core.Services
{
    public interface ISecureStorage
    {
        Task<string?> GetAsync(string key);
        Task<bool> Remove(string key);
        Task RemoveAll();
        Task SetAsync(string key, string value);
    }

}

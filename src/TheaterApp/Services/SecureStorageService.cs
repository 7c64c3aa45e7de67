/*
 * Passes key/value reads, writes and deletions straight to MAUI's default SecureStorage; Remove
 * and RemoveAll run synchronously and return tasks that are already complete.
 */
using TheaterApp.Core.Services;

namespace TheaterApp.Services;
public class SecureStorageService : ISecureStorage
{
    #region Implementation of ISecureStorage

    public async Task<string> GetAsync(string key)
    {
    
       return  await Microsoft.Maui.Storage.SecureStorage.Default.GetAsync(key);
    }


    public async Task<bool> Remove(string key)
    {
        await Task.CompletedTask;
        // Returns the platform's own result for whether the key was removed.
        return Microsoft.Maui.Storage.SecureStorage.Default.Remove(key);
    }


    public async Task RemoveAll()
    {
        Microsoft.Maui.Storage.SecureStorage.Default.RemoveAll();
        await Task.CompletedTask;
    }

    public async Task SetAsync(string key, string value) => 
        await Microsoft.Maui.Storage.SecureStorage.Default.SetAsync(key, value);


    #endregion
}

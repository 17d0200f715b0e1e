/*
 * Base for secure-storage services, where SetAsync writes a key or removes it when the value is
 * null or empty.
 */
using MauiStorage = Microsoft.Maui.Storage.SecureStorage;

namespace NorsaLix.Services.Storage
{
    public abstract class SecureStorageService
    {
        protected async Task SetAsync(string key, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                MauiStorage.Default.Remove(key);
                return;
            }
            await MauiStorage.Default.SetAsync(key, value);
        }
    }
}

/*
 * Fetches system settings from the API's /system-settings endpoint, deserializes the response into
 * a DTO and maps it to the model, giving null when deserialization yields null.
 */
using NorsaLix.Dtos.Settings;
using NorsaLix.Helpers;
using NorsaLix.Models.Settings;
using NorsaLix.Services.Client;

namespace NorsaLix.Services.Settings;

public class SystemSettingsService : ISystemSettingsService
{
    private readonly APIHttpClient _httpClient;

    public SystemSettingsService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<SystemSettings?> GetSystemSettings() => (await SerializerHelper.Deserialize<SystemSettingsDto>(await _httpClient.GetAsync("/system-settings")))?.ToSystemSettings();
}

/*
 * Declares an asynchronous read of the system settings, which may be null.
 */
using NorsaLix.Models.Settings;

namespace NorsaLix.Services.Settings;

public interface ISystemSettingsService
{
    Task<SystemSettings?> GetSystemSettings();
}

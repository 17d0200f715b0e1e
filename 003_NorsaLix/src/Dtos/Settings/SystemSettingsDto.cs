/*
 * Receives system settings holding only a currency symbol and copies it unchanged into a
 * SystemSettings model.
 */
using NorsaLix.Models.Settings;

namespace NorsaLix.Dtos.Settings
{
    public class SystemSettingsDto
    {
        public string CurrencySymbol { get; set; } = null!;
    }

    public static class SystemSettingsExtensions
    {
        public static SystemSettings ToSystemSettings(this SystemSettingsDto dto)
        {
            return new SystemSettings
            {
                CurrencySymbol = dto.CurrencySymbol
            };
        }
    }
}

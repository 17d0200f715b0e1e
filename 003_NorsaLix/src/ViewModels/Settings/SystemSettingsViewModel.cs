/*
 * Loads system settings when constructed and exposes their currency symbol as an observable
 * property; after a failed load the symbol stays unset and the error goes through the base
 * exception handling.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorsaLix.Services.Settings;

namespace NorsaLix.ViewModels.Settings
{
    public partial class SystemSettingsViewModel : BaseViewModel
    {
        [ObservableProperty]
        private string currencySymbol;
        private readonly ISystemSettingsService _systemSettingService;

        public SystemSettingsViewModel(ISystemSettingsService systemSettingService)
        {
            _systemSettingService = systemSettingService;
            // Started without awaiting, so the constructor returns before CurrencySymbol is set.
            LoadSystemSettings();
        }
        private async Task LoadSystemSettings()
        {
            var result = await ExecuteAsync(() => _systemSettingService.GetSystemSettings());
            if (!result.IsSuccess)
            {
                return;
            }
            CurrencySymbol = result.Result.CurrencySymbol;
        }
    }
}

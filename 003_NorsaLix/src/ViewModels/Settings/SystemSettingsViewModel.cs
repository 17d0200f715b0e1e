using CommunityToolkit.Mvvm.ComponentModel;
using NorsaLix.Models.Settings;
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
            // Started without awaiting; CurrencySymbol stays null until the load finishes and
            // remains so if it fails, with the error already reported by ExecuteAsync.
            LoadSystemSettings();
        }
        private async Task LoadSystemSettings()
        {
            async Task<SystemSettings> task() => await _systemSettingService.GetSystemSettings();

            var result = await ExecuteAsync(task);
            // The error has already been shown or navigation triggered by the base handler, so
            // nothing more is done here.
            if (!result.IsSuccess)
            {
                return;
            }
            SystemSettings systemSettings = result.Result;
            CurrencySymbol = systemSettings.CurrencySymbol;
        }
    }
}

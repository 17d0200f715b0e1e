/*
 * Signs the user out on command by calling Disconnect, raising OnDisconnected, then fading the
 * main page and replacing it with a new ConnectionShell. The event fires before the fade, while
 * the old page is still shown.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NorsaLix.Services.Connection;

namespace NorsaLix.ViewModels.Connection
{
    public partial class DisconnectionViewModel : ObservableObject
    {
        #region Events

        public delegate void OnDisconnectedDelegate();
        public event OnDisconnectedDelegate? OnDisconnected;

        #endregion Events

        #region Fields

        private readonly IConnectionService _connectionService;

        #endregion Fields

        #region Constructor

        public DisconnectionViewModel(IConnectionService connectionService)
        {
            _connectionService = connectionService;
        }

        #endregion Constructor

        #region Methods

        // Methods - Commands

        [RelayCommand]
        public async Task Disconnect()
        {
            _connectionService.Disconnect();
            OnDisconnected?.Invoke();
            await NavigateToConnectionPage();
        }

        // Methods - Utility

        private static async Task NavigateToConnectionPage()
        {
            // Fades opacity to zero over 500 ms and is awaited, so the swap happens only after the
            // fade ends.
            await Application.Current!.MainPage!.FadeTo(0, 500);
            Application.Current.MainPage = new ConnectionShell();
        }

        #endregion Methods
    }
}

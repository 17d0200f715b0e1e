/*
 * Drives the sign-in screen by either sending the typed login and password or renewing the stored
 * token, then loading the current user and settling which device is linked to that user before
 * replacing the main page with the app shell. Each step returns false after writing a message to
 * Result, and the chain stops at the first false. On a stop, IsReady goes back to true so the
 * Connect command can run again. ManageUser must run before ManageUserDevices, because the second
 * reads the user it stores.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using NorsaLix.Models.Users;
using NorsaLix.Resources.Strings;
using NorsaLix.Services.Connection;
using NorsaLix.Services.Storage.Connection;
using NorsaLix.Services.Token;
using NorsaLix.Services.UserDevices;
using NorsaLix.Services.Users;
using NorsaLix.ViewModels.Users;

namespace NorsaLix.ViewModels.Connection
{
    public partial class ConnectionViewModel : BaseViewModel
    {
        #region Fields

        private readonly IConnectionService connectionService;
        private readonly ITokenService tokenService;
        private readonly IConnectionStorageService storageService;
        private readonly IUserService userService;
        private readonly IUserDeviceService userDeviceService;
        private readonly UserViewModel userVM;

        /// <summary>
        /// Set by ManageUser and read by ManageUserDevices; it stays null until a chain gets past
        /// the user check.
        /// </summary>
        private User? user;

        [ObservableProperty]
        private string login;

        [ObservableProperty]
        private string password;

        [ObservableProperty]
        private string result;

        /// <summary>
        /// Each change re-evaluates ConnectCommand's CanExecute, so the command is disabled while a
        /// chain runs and enabled again after a stop.
        /// </summary>
        [ObservableProperty, NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
        private bool isReady;

        #endregion Fields

        #region Constructors

        public ConnectionViewModel(IConnectionService connectionService, ITokenService tokenService,
            IConnectionStorageService storageService, IUserService userService,
            IUserDeviceService userDeviceService, UserViewModel userVM)
        {
            // Dependencies injection
            this.connectionService = connectionService;
            this.tokenService = tokenService;
            this.storageService = storageService;
            this.userService = userService;
            this.userDeviceService = userDeviceService;
            this.userVM = userVM;
            // Exceptions management
            HandleException -= HandleExceptionHandler;
            // Messages management
            WeakReferenceMessenger.Default.Register<BaseViewModelMessage>(this, (r, m) =>
            {
                // Only the access-expired message is handled here, and it just shows its text in
                // Result.
                if (m.Type == MessageType.AccessExpired)
                {
                    Result = AppResources.ConnectionPage_Error_AccessExpired;
                }
            });
            // Execution
            Initialize();
            // Initialize is async void and is not awaited, so this runs once Initialize reaches
            // its first await, and Login may be filled in after the command is already enabled.
            IsReady = true;
        }

        #endregion Constructors

        #region Methods
        // Methods - Private

        private async void Initialize()
        {
            Result = string.Empty;
            var lastLogin = await storageService.GetLastLogin();
            // A missing stored login becomes an empty string, so the bound entry never receives
            // null.
            Login = lastLogin ?? string.Empty;
        }

        /// <summary>
        /// Same chain as Connect, but it starts by renewing the token instead of sending
        /// credentials, and it neither clears Result first nor clears the inputs on success.
        /// </summary>
        public async Task RefreshConnection()
        {
            IsReady = false;
            // Example: with no stored refresh token the service returns NotAvailable, Result
            // becomes empty, and the screen stays open with no message.
            bool stop = !await RefreshToken();
            if (!stop) { stop = !await ManageUser(); }
            if (!stop) { stop = !await ManageUserDevices(); }
            if (stop) { IsReady = true; return; }
            NavigateToNextPage();
        }

        // Commands

        [RelayCommand(CanExecute = nameof(IsReady))]
        private async Task Connect()
        {
            // Clearing Result first keeps an earlier error from showing beside a new attempt.
            Result = string.Empty;
            IsReady = false;
            bool stop = !await AttemptConnect();
            if (!stop) { stop = !await ManageUser(); }
            if (!stop) { stop = !await ManageUserDevices(); }
            if (stop) { IsReady = true; return; }
            // Inputs are cleared only on success, so a failed attempt keeps the typed values for a
            // retry.
            CleanInputs();
            NavigateToNextPage();
        }

        private async Task<bool> AttemptConnect()
        {
            ConnectionResult connectionResult = await connectionService.Connect(Login, Password);
            if (connectionResult != ConnectionResult.Ok)
            {
                Result = ConvertConnectionResultToMessage(connectionResult);
                return false;
            }
            return true;
        }

        private async Task<bool> RefreshToken()
        {
            RefreshTokenResult result = await tokenService.RefreshAccessToken();
            if (result != RefreshTokenResult.Success)
            {
                Result = ConvertRefreshTokenResultToMessage(result);
                return false;
            }
            return true;
        }

        private async Task<bool> ManageUser()
        {
            // A failed user fetch stops the chain without calling Disconnect.
            ExecutionResult<User> executionResult = await this.ExecuteAsync(() => userService.GetCurrentUser());
            if (!executionResult.IsSuccess)
            {
                Result = AppResources.ConnectionPage_Error_UnfinishedUserProcess;
                return false;
            }
            User user = executionResult.Result!;
            // The account is signed in but not allowed on the mobile app, so Disconnect is called
            // before the chain stops.
            if (!user.CanUseMobileApp)
            {
                Result = AppResources.ConnectionPage_Error_MobileAppUnauthorized;
                connectionService.Disconnect();
                return false;
            }
            // The user is stored for ManageUserDevices and also handed to the shared
            // UserViewModel.
            this.user = user;
            userVM.SetCurrentUser(user);
            return true;
        }

        private async Task<bool> ManageUserDevices()
        {
            // The null-forgiving user relies on ManageUser having succeeded just before.
            ExecutionResult<UserDeviceState> executionResult = await this.ExecuteAsync(() => userDeviceService.GetUserDeviceState(user!.Id));
            if (!executionResult.IsSuccess)
            {
                Result = AppResources.ConnectionPage_Error_ErrorUserDevice;
                return false;
            }
            // No error from server...

            UserDeviceState state = executionResult.Result!;
            // GetUserDeviceState sets this to false only when this device's own link exists but is
            // disabled.
            if (!state.CanUseCurrentDevice)
            {
                Result = AppResources.ConnectionPage_Error_UserDeviceAlreadyAssociated;
                connectionService.Disconnect();
                return false;
            }

            // An enabled link for this device needs no prompt and no server change.
            if (state.IsCurrentDeviceEnabled)
            {
                // No error, the user is already associated with the current device.
                // ... So exit the method here (we don't need to do anything else).
                return true;
            }
            // Asks the user to accept the association of the current device.

            bool oldDeviceDissociated = false;
            // Another enabled device gives one prompt naming it, then it is disabled and the
            // current device linked with no second prompt. With no enabled device, only the
            // association prompt below is shown.
            var dissociationData = state.DissociationData;
            if (dissociationData.RequireDissociation)
            {
                // The first "{0}" in the text is replaced by the other device's name, and
                // declining signs out.
                if (!await DisplayAlert(AppResources.ConnectionPage_Alert_ExistingAssociatedUserDevice.Replace("{0}", dissociationData.DeviceToDissociateName!)))
                {
                    Result = AppResources.ConnectionPage_Error_UnfinishedUserDeviceProcess;
                    connectionService.Disconnect();
                    return false;
                }
                // True only after a successful call.
                oldDeviceDissociated = (await this.ExecuteAsync(() => userDeviceService.DissociateUserDevice(dissociationData.UserDeviceToDissociateId!))).IsSuccess;
                // A failed dissociation stops the chain but leaves the session open.
                if (!oldDeviceDissociated)
                {
                    Result = AppResources.ConnectionPage_Error_ErrorUserDevice;
                    return false;
                }
            }
            // This flag is true only after a successful dissociation, so this prompt appears only
            // when no other device had to be dropped.
            if (!oldDeviceDissociated)
            {
                if (!await DisplayAlert(AppResources.ConnectionPage_Alert_AssociateNewUserDevice))
                {
                    Result = AppResources.ConnectionPage_Error_UnfinishedUserDeviceProcess;
                    connectionService.Disconnect();
                    return false;
                }
            }
            // AssociateUserDevice also creates the device record when the API reports it as not
            // found.
            ExecutionResult associationResult = await this.ExecuteAsync(() => userDeviceService.AssociateUserDevice(user!.Id));
            if (!associationResult.IsSuccess)
            {
                Result = AppResources.ConnectionPage_Error_ErrorUserDevice;
                return false;
            }
            return true;
        }

        private static async Task<bool> DisplayAlert(string message)
        {
            // MAUI's DisplayAlert returns true for the accept button and false for cancel.
            return await Application.Current!.MainPage!.DisplayAlert(AppResources.Alert_Title_Confirm, message, AppResources.Alert_Accept, AppResources.Alert_Cancel);
        }

        private static string ConvertConnectionResultToMessage(ConnectionResult result)
        {
            // The three client-configuration results share one message, and any unlisted value
            // maps to the unknown-error text.
            return result switch
            {
                ConnectionResult.MissingCredentials => AppResources.ConnectionPage_Error_MissingCredentials,
                ConnectionResult.InvalidCredentials => AppResources.ConnectionPage_Error_InvalidCredentials,
                ConnectionResult.AccountSuspended => AppResources.ConnectionPage_Error_AccountSuspended,
                ConnectionResult.AccountBlocked => AppResources.ConnectionPage_Error_AccountBlocked,
                ConnectionResult.AccountExpired => AppResources.ConnectionPage_Error_AccountExpired,
                ConnectionResult.Unauthorized => AppResources.ConnectionPage_Error_Unauthorized,
                ConnectionResult.InvalidDevice => AppResources.ConnectionPage_Error_InvalidDevice,
                ConnectionResult.CannotAccessAPI => AppResources.ConnectionPage_Error_CannotAccessAPI,
                // Client ID issue.
                ConnectionResult.MissingClient => AppResources.ConnectionPage_Error_ConfigurationError,
                ConnectionResult.InvalidClient => AppResources.ConnectionPage_Error_ConfigurationError,
                ConnectionResult.UnsupportedGrantType => AppResources.ConnectionPage_Error_ConfigurationError,
                _ => AppResources.ConnectionPage_Error_Unknown,
            };
        }

        private static string ConvertRefreshTokenResultToMessage(RefreshTokenResult result)
        {
            // Success and NotAvailable both give an empty string, so a missing refresh token stops
            // the refresh chain with no visible text.
            return result switch
            {
                RefreshTokenResult.Success => string.Empty,
                RefreshTokenResult.NotAvailable => string.Empty,
                RefreshTokenResult.Failed => AppResources.ConnectionPage_Error_AccessExpired,
                RefreshTokenResult.NetworkError => AppResources.ConnectionPage_Error_CannotAccessAPI,
                _ => AppResources.ConnectionPage_Error_Unknown,
            };
        }

        private void CleanInputs()
        {
            Login = string.Empty;
            Password = string.Empty;
        }

        private static void NavigateToNextPage()
        {
            // Assigning a new AppShell replaces the whole navigation root rather than pushing a
            // page.
            Application.Current!.MainPage = new AppShell();
        }

        #endregion Methods
    }
}

/*
 * Holds the current user, set by callers and reset to null when the injected
 * DisconnectionViewModel raises OnDisconnected.
 */
using NorsaLix.Models.Users;
using NorsaLix.Services.Users;
using NorsaLix.ViewModels.Connection;

namespace NorsaLix.ViewModels.Users
{
    public class UserViewModel : BaseViewModel
    {
        /// <summary>
        /// A plain property, so changing User raises no property-change notification to bindings.
        /// </summary>
        public User User { get; private set; }
        private readonly IUserService _userService;

        public UserViewModel(IUserService userService, DisconnectionViewModel disconnectionVM)
        {
            _userService = userService;
            disconnectionVM.OnDisconnected += OnDisconnected;
        }

        public void SetCurrentUser(User user)
        {
            User = user;
        }

        private void OnDisconnected()
        {
            SetCurrentUser(null);
        }
    }
}

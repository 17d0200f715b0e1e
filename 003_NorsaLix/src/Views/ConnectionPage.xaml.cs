using System;
using Microsoft.Extensions.Configuration;
using NorsaLix.ViewModels.Connection;
using NorsaLix.ViewModels.Culture;

namespace NorsaLix.Views
{
    public partial class ConnectionPage : global::Microsoft.Maui.Controls.ContentPage
    {
        /// <summary>
        /// Static, so it is shared by every ConnectionPage instance for the life of the process;
        /// only the first page built ever triggers RefreshConnection.
        /// </summary>
        private static bool firstStart = true;

        public global::NorsaLix.ViewModels.Culture.CultureViewModel CultureVM { get; set; }

        public global::NorsaLix.ViewModels.Connection.ConnectionViewModel ConnectionVM { get; set; }

        public string Version { get; private set; }

        public ConnectionPage(ConnectionViewModel connectionVM, CultureViewModel cultureVM, IConfiguration configuration)
        {
            CultureVM     = cultureVM;
            ConnectionVM  = connectionVM;
            Version       = configuration["Version"];

            // The view models must be assigned before InitializeComponent and the BindingContext
            // set, so bindings to ConnectionVM and CultureVM resolve.
            InitializeComponent();
            BindingContext = this;
            
            if (firstStart)
            {
                // Cleared before the call, so a page built again later never refreshes, even if
                // this refresh fails.
                firstStart = false;
                ConnectionVM.RefreshConnection();
            }
        }

        /// <summary>
        /// Toggle the visibility of the password
        /// </summary>
        private void TogglePasswordVisibility(object sender, EventArgs e)
        {
            // if the password entry is a password, change it to not a password
            if(passwordEntry.IsPassword)
            {
                passwordEntry.IsPassword = false;
            }
            // if the password entry is not a password, change it to a password
            else
            {
                passwordEntry.IsPassword = true;
            }
        }
    }
}

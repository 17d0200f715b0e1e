using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace NorsaLix.ViewModels.Culture
{
    /// <summary>
    /// View model to manage culture change
    /// </summary>
    public partial class CultureViewModel : ObservableObject
    {
        #region --- ATTRIBUTES ---

        private const string DEFAULT_CULTURE = "defaultCulture";

        [ObservableProperty]
        private Culture currentCulture;

        #endregion --- ATTRIBUTES ---

        #region --- PROPERTIES ---

        /// <summary>
        /// Cultures list
        /// </summary>
        public ObservableCollection<Culture> Cultures { get; set; } = new ObservableCollection<Culture>
            {
                new Culture() { Name = "Français", Code = "fr-FR" },
                new Culture() { Name = "English", Code = "en-GB" },
                new Culture() { Name = "Italiano", Code = "it-IT" },
            };

        #endregion --- PROPERTIES ---

        #region --- CONSTRUCTORS ---

        /// <summary>
        /// CultureViewModel constructor
        /// </summary>
        public CultureViewModel()
        {
            InitCurrentCulture();
        }

        #endregion --- CONSTRUCTORS ---

        #region --- PRIVATE METHODS ---

        /// <summary>
        /// Init default culture
        /// </summary>
        private void InitCurrentCulture()
        {
            var currentCulture = GetCurrentCulture();
            if (currentCulture != null)
            {
                CurrentCulture = currentCulture;
                return;
            }
            CurrentCulture = this.Cultures[0];
        }

        /// <summary>
        /// Get current used culture
        /// </summary>
        /// <returns></returns>
        private Culture GetCurrentCulture()
        {
            // With no saved value, the device's two-letter language is used, e.g. "fr" matches
            // "fr-FR" by prefix.
            string currentCultureCode = Microsoft.Maui.Storage.Preferences.Get(DEFAULT_CULTURE, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
            // Null when the language has no entry; the caller falls back to the first culture.
            var currentCulture = Cultures.FirstOrDefault(c => c.Code.StartsWith(currentCultureCode));
            return currentCulture;
        }

        /// <summary>
        /// Change app culture
        /// </summary>
        /// <param name="culture"></param>
        private static void SetCulture(Culture culture)
        {
            var cultureInfo = new CultureInfo(culture.Code);
            // Saved before it is applied so the next start restores the same language.
            Microsoft.Maui.Storage.Preferences.Set(DEFAULT_CULTURE, culture.Code);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            // The default thread cultures also cover threads created later, not just the current
            // one.
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Reset app to take into account culture changes
        /// </summary>
        private static void RefreshPage()
        {
            // navigate to default page
            Microsoft.Maui.Controls.Application.Current.MainPage.Dispatcher.Dispatch(() => Microsoft.Maui.Controls.Application.Current.MainPage = new ConnectionShell());
        }

        #endregion --- PRIVATE METHODS ---

        #region --- NOTIFICATIONS ---

        /// <summary>
        /// Code executed when current culture is changed
        /// </summary>
        /// <param name="value"></param>
        partial void OnCurrentCultureChanged(Culture value)
        {
            // get current culture before changing
            var oldCulture = GetCurrentCulture();
            
            // change app culture
            SetCulture(value);
            
            // if culture is different, reload app to use new resources
            if (!value.Equals(oldCulture))
            {
                RefreshPage();
            }
        }

        #endregion --- NOTIFICATIONS ---
    }

    /// <summary>
    /// Code must be a culture name that CultureInfo accepts; Name is what the picker displays.
    /// </summary>
    public class Culture
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }
}

/*
 * Shows CommunityToolkit snackbars in fixed styles: black info, white tooltip, crimson error and
 * green success. Each style has a preset duration, and the Infinite variants last one hour. Every
 * variant goes through Display, which builds and shows the snackbar on the main thread. It anchors
 * to the given view, or to the current Shell when none is given.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace NorsaLix.Helpers
{
    public static class SnackbarHelper
    {
        public static ISnackbar DisplayInfoInfinite(string message, IView? anchor = default)
        {
            // Info and tooltip variants pass an empty action text, which is not null, so their
            // action button shows no label. Error and success variants pass nothing and get "OK".
            return Display(
                message,
                TimeSpan.FromHours(1),
                new SnackbarOptions { BackgroundColor = Colors.Black, TextColor = Colors.White, ActionButtonTextColor = Colors.White },
                anchor,
                string.Empty);
        }

        public static ISnackbar DisplayInfo(string message, IView? anchor = default)
        {
            return Display(
                message,
                TimeSpan.FromSeconds(2),
                new SnackbarOptions { BackgroundColor = Colors.Black, TextColor = Colors.White, ActionButtonTextColor = Colors.White },
                anchor,
                string.Empty);
        }

        public static ISnackbar DisplayTooltip(string message, IView? anchor = default)
        {
            return Display(
                message,
                TimeSpan.FromSeconds(2),
                new SnackbarOptions { BackgroundColor = Colors.White, TextColor = Colors.Black, ActionButtonTextColor = Colors.Black },
                anchor,
                string.Empty);
        }

        /// <summary>
        /// Passing no action text makes Display fall back to "OK".
        /// </summary>
        public static ISnackbar DisplayError(string message, IView? anchor = default)
        {
            return Display(
                message,
                TimeSpan.FromSeconds(5),
                new SnackbarOptions { BackgroundColor = Colors.Crimson, TextColor = Colors.WhiteSmoke, ActionButtonTextColor = Colors.WhiteSmoke },
                anchor);
        }

        public static ISnackbar DisplaySuccess(string message, IView? anchor = default)
        {
            return Display(
                message,
                TimeSpan.FromSeconds(3),
                new SnackbarOptions { BackgroundColor = Colors.LimeGreen, TextColor = Colors.WhiteSmoke, ActionButtonTextColor = Colors.WhiteSmoke },
                anchor);
        }

        public static ISnackbar DisplayErrorInfinite(string message, IView? anchor = default)
        {
            return Display(
                message,
                TimeSpan.FromHours(1),
                new SnackbarOptions { BackgroundColor = Colors.Crimson, TextColor = Colors.WhiteSmoke, ActionButtonTextColor = Colors.WhiteSmoke },
                anchor);
        }

        private static ISnackbar? Display(string message, TimeSpan duration, SnackbarOptions options, IView? anchor = default, string? actionButtonText = default)
        {
            ISnackbar? snackbar = default;
            // On the main thread the lambda runs at once and the created snackbar is returned.
            // From another thread the work is only queued, and null is returned.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                snackbar = Snackbar.Make(message, null, actionButtonText ?? "OK", duration, options, anchor ?? Shell.Current);
                snackbar.Show();
            });

            return snackbar;
        }
    }
}

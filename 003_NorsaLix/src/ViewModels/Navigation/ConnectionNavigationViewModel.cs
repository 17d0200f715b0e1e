using CommunityToolkit.Mvvm.Messaging;
using NorsaLix.Services.Connection;
namespace NorsaLix.ViewModels.Navigation
{
    public class ConnectionNavigationViewModel
    {
        /// <summary>
        /// Shared by all instances, so only one navigation to the connection shell runs at a time.
        /// </summary>
        public static SemaphoreSlim _semNav = new SemaphoreSlim(1, 1);
        public void NavigateToConnectionPage(MessageType messageType)
        {
            // A navigation already under way serves this call too: waiting for it here would block
            // the main thread that it needs to finish.
            if (!_semNav.Wait(0))
                return;

            if (Application.Current.MainPage is ConnectionShell)
            {
                _semNav.Release();
                return;
            }
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                Application.Current.MainPage = new ConnectionShell();
                // The message is sent after a short delay, once the new shell has been set as the
                // main page.
                await Task.Delay(100);
                WeakReferenceMessenger.Default.Send(new BaseViewModelMessage(messageType));
                // Released only after the message has been sent, so a call made during the whole
                // switch is served by it.
                _semNav.Release();
            });
        }
    }
}

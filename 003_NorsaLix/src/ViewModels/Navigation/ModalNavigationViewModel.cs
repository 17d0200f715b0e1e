/*
 * Base for view models that show one modal page at a time. IsBusy blocks a second open until
 * CompleteWithResult clears it, which happens when a waited page raises Closed, or until
 * PopModalAsync clears it. The waited form turns the page's Closed event into a Task<bool>. The
 * result subclass pairs that flag with the page's Result.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorsaLix.Views;

namespace NorsaLix.ViewModels.Navigation
{
    public abstract partial class ModalNavigationViewModel : BaseViewModel
    {
        [ObservableProperty] 
        private bool isBusy;

        protected async Task OpenModal(ModalPage modalPage)
        {
            if (IsBusy)
            { return; }

            IsBusy = true;
            await Shell.Current.Navigation.PushModalAsync(modalPage);
        }

        protected Task<bool> OpenModalAndWait(ModalPage modalPage)
        {
            if (IsBusy)
            {
                return CancelWithResult();
            }

            IsBusy = true;
            TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>();
            modalPage.Closed += (isSuccess) =>
            {
                // Completes only once, because a repeated Closed event would otherwise make
                // SetResult throw.
                if (!completionSource.Task.IsCompleted)
                {
                    CompleteWithResult(completionSource, isSuccess);
                }
            };
            Shell.Current.Navigation.PushModalAsync(modalPage);
            return completionSource.Task;
        }

        protected void CompleteWithResult(TaskCompletionSource<bool> completionSource, bool isSuccess)
        {
            IsBusy = false;
            completionSource.SetResult(isSuccess);
        }

        /// <summary>
        /// The finished false task leaves IsBusy as it is, so a refused open does not release a
        /// modal that is already open.
        /// </summary>
        protected Task<bool> CancelWithResult()
        {
            return Task.FromResult(false);
        }

        protected async Task PopModalAsync()
        {
            // Only the first modal-stack entry is checked; when it is not a ModalPage, nothing is
            // popped and IsBusy stays set.
            if (Shell.Current.Navigation.ModalStack.Count > 0
                && Shell.Current.Navigation.ModalStack[0] is ModalPage)
            {
                IsBusy = false;
                await Shell.Current.Navigation.PopModalAsync();
            }
        }
    }

    public abstract partial class ResultModalNavigationViewModel : ModalNavigationViewModel
    {
        protected async Task<(bool isSuccess, T? result)> OpenModalAndWait<T>(ResultModalPage<T> modalPage)
        {
            bool isSuccess = await base.OpenModalAndWait(modalPage);
            return (isSuccess, modalPage.Result);
        }
    }
}

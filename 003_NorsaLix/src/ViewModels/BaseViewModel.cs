/*
 * Runs a view model's asynchronous work through ExecuteAsync, which awaits the delegate and
 * reports the outcome as an ExecutionResult instead of letting an exception escape. The
 * constructor subscribes HandleExceptionHandler to HandleException, so every caught exception
 * reaches it. That handler sends APIAccessExpiredException to the connection page with an
 * access-expired message, and shows any other exception as an error snackbar worded by
 * ExceptionMessageBuilder.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorsaLix.Exceptions;
using NorsaLix.Helpers;
using NorsaLix.ViewModels.Exceptions;
using NorsaLix.ViewModels.Navigation;

namespace NorsaLix.ViewModels
{
    public abstract class BaseViewModel : ObservableObject
    {
        protected event HandleExceptionDelegate HandleException;
        private readonly ExceptionMessageBuilder _messageBuilder = ExceptionMessageBuilder.Instance;
        /// <summary>
        /// Each view model instance creates its own navigation view model for the access-expired
        /// redirect.
        /// </summary>
        private readonly ConnectionNavigationViewModel _connectionNavVM = new();

        public BaseViewModel()
        {
            HandleException += HandleExceptionHandler;
        }
        protected async Task<ExecutionResult> ExecuteAsync(Func<Task> task)
        {
            try
            {
                await task.Invoke();
                return new ExecutionResult { IsSuccess = true };
            }
            catch (Exception e)
            {
                // The exception is swallowed after handling, so callers learn of failure only
                // through IsSuccess.
                HandleException?.Invoke(e);
            }
            return new ExecutionResult { IsSuccess = false };
        }
        protected async Task<ExecutionResult<T>> ExecuteAsync<T>(Func<Task<T>> task)
        {
            try
            {
                T result = await task.Invoke();
                return new ExecutionResult<T> { IsSuccess = true, Result = result };
            }
            catch (Exception e)
            {
                HandleException?.Invoke(e);
            }
            // On failure Result is left at default(T), so callers must check IsSuccess before
            // reading it.
            return new ExecutionResult<T> { IsSuccess = false };
        }
        protected void HandleExceptionHandler(Exception e)
        {
            if (e is APIAccessExpiredException ex)
            {
                HandleAPIAccessExpired(ex);
                return;
            }
            HandleDefaultException(e);
        }
        private void HandleAPIAccessExpired(APIAccessExpiredException e)
        {
            _connectionNavVM.NavigateToConnectionPage(MessageType.AccessExpired);
        }
        private void HandleDefaultException(Exception e)
        {
            SnackbarHelper.DisplayErrorInfinite(_messageBuilder.GetMessage(e), null);
        }
        protected delegate void HandleExceptionDelegate(Exception e);
    }
    public class ExecutionResult<T>
    {
        public bool IsSuccess { get; set; }
        public T? Result { get; set; }
    }
    public class ExecutionResult
    {
        public bool IsSuccess { get; set; }
    }
}

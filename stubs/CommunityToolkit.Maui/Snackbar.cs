// Stand-in for CommunityToolkit.Maui (not served here): a snackbar keeps its message, action and
// duration; Show raises Shown (where a host draws it and its button can run the action), and it
// dismisses itself once its duration is over.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Core
{
    /// <summary>
    /// The toolkit's SnackbarOptions also holds font, corner radius and character spacing; this one
    /// keeps only three colours.
    /// </summary>
    public class SnackbarOptions
    {
        public Color BackgroundColor { get; set; } = Colors.Black;
        public Color TextColor { get; set; } = Colors.White;
        public Color ActionButtonTextColor { get; set; } = Colors.White;
    }

    public interface ISnackbar
    {
        string Text { get; }
        string ActionButtonText { get; }
        Action? Action { get; }
        TimeSpan Duration { get; }
        Task Show(CancellationToken token = default);
        Task Dismiss(CancellationToken token = default);
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Snackbar : ISnackbar
    {
        private CancellationTokenSource? _durationTimer;

        public static event EventHandler? Shown;
        public static event EventHandler? Dismissed;

        public static bool IsShown { get; private set; }

        public string Text { get; init; } = string.Empty;
        public string ActionButtonText { get; init; } = "OK";
        public Action? Action { get; init; }
        public TimeSpan Duration { get; init; }
        public SnackbarOptions VisualOptions { get; init; } = new();
        public IView? Anchor { get; init; }

        public static ISnackbar Make(string message, Action? action = null, string actionButtonText = "OK",
            TimeSpan? duration = null, SnackbarOptions? visualOptions = null, IView? anchor = null)
        {
            return new Snackbar
            {
                Text = message,
                Action = action,
                ActionButtonText = actionButtonText,
                Duration = duration ?? TimeSpan.FromSeconds(3),
                VisualOptions = visualOptions ?? new SnackbarOptions(),
                Anchor = anchor,
            };
        }

        /// <summary>
        /// Unlike the toolkit, nothing native is drawn: showing only sets IsShown, raises Shown for
        /// a host, and starts the timer that dismisses it.
        /// </summary>
        public Task Show(CancellationToken token = default)
        {
            _durationTimer?.Cancel();
            _durationTimer = new CancellationTokenSource();
            IsShown = true;
            Shown?.Invoke(this, EventArgs.Empty);
            _ = Task.Delay(Duration, _durationTimer.Token).ContinueWith(t => { if (!t.IsCanceled) Dismiss(); }, TaskScheduler.Default);
            return Task.CompletedTask;
        }

        public Task Dismiss(CancellationToken token = default)
        {
            if (_durationTimer is null)
                return Task.CompletedTask;
            _durationTimer.Cancel();
            _durationTimer = null;
            IsShown = false;
            Dismissed?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
    }
}

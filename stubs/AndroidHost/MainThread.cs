// Stand-in for Android's main thread (part of the Android host stand-in): one thread running a
// message loop, with a SynchronizationContext and MAUI's IDispatcher over it.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace AndroidHost;

public sealed class MainThreadLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> _queue = new();
    private readonly Thread _thread;

    public MainThreadLoop()
    {
        _thread = new Thread(Run) { IsBackground = true, Name = "main" };
        _thread.Start();
    }

    /// <summary>Where an exception that escapes the main thread's work is told.</summary>
    public Action<string> Report { get; set; } = Console.Error.WriteLine;

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    private void Run()
    {
        SetSynchronizationContext(this);
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report($"[main thread] {e}");
            }
        }
    }

    public override void Post(SendOrPostCallback d, object? state) => _queue.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object? state)
    {
        if (!IsDispatchRequired)
            d(state);
        else
            Invoke(() => { d(state); return Task.CompletedTask; }).GetAwaiter().GetResult();
    }

    public bool Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new LoopTimer(this);

    // Every thread's work for the UI goes to the one main thread, as on Android.
    public IDispatcher? GetForCurrentThread() => this;

    /// <summary>
    /// Runs the work on the main thread and waits for it, awaits included.
    /// </summary>
    public Task<T> Invoke<T>(Func<Task<T>> work)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Dispatch(async () =>
        {
            try
            {
                done.SetResult(await work());
            }
            catch (Exception e)
            {
                done.SetException(e);
            }
        });
        return done.Task;
    }

    public Task Invoke(Func<Task> work) => Invoke(async () => { await work(); return true; });

    private sealed class LoopTimer(MainThreadLoop loop) : IDispatcherTimer
    {
        private CancellationTokenSource? _running;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _running is not null;
        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            var running = _running = new CancellationTokenSource();
            _ = Task.Run(async () =>
            {
                do
                {
                    await Task.Delay(Interval, running.Token);
                    loop.Dispatch(() => Tick?.Invoke(this, EventArgs.Empty));
                }
                while (IsRepeating && !running.IsCancellationRequested);
            });
        }

        public void Stop()
        {
            _running?.Cancel();
            _running = null;
        }
    }
}

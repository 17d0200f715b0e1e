using System.Reflection;
using AndroidHost;
using NorsaLix.Views;

// The app and MAUI keep process-wide state (the current application, dispatcher, Essentials), so one
// app runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorsaLix.Tests;

/// <summary>
/// Starts the app on the Android host stand-in, as the start program does, in a data folder of its
/// own (what a phone keeps between starts).
/// </summary>
public sealed class AppSession
{
    public Host Host { get; }

    private AppSession(string dataFolder)
    {
        Host = new Host(dataFolder) { Show = _ => { } };
    }

    public static string NewDataFolder() => Path.Combine(Path.GetTempPath(), "norsalix-tests", Guid.NewGuid().ToString("N"));

    public static async Task<AppSession> Start(string? dataFolder = null)
    {
        // On a phone each start is a new process: the sign-in page's first-start flag is set again.
        typeof(ConnectionPage).GetField("firstStart", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, true);
        var session = new AppSession(dataFolder ?? NewDataFolder());
        await session.Host.Start();
        return session;
    }

    public Task<T> OnMain<T>(Func<T> work) => Host.MainThread.Invoke(() => Task.FromResult(work()));

    public Task<T> OnMain<T>(Func<Task<T>> work) => Host.MainThread.Invoke(work);

    public Task OnMain(Func<Task> work) => Host.MainThread.Invoke(work);

    /// <summary>
    /// Waits until the condition, read on the main thread, holds.
    /// </summary>
    public async Task<T> WaitFor<T>(Func<T?> read, int seconds = 15) where T : class
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (DateTime.UtcNow < until)
        {
            if (await OnMain(read).WaitAsync(TimeSpan.FromSeconds(seconds)) is { } value)
                return value;
            await Task.Delay(50);
        }
        throw new TimeoutException("The app did not reach the expected state.");
    }

    public Task<TPage> WaitForPage<TPage>() where TPage : Page => WaitFor(() => Host.CurrentPage as TPage);
}

using System.Globalization;
using System.Reflection;
using AndroidHost;
using CommunityToolkit.Maui.Alerts;
using NorsaLix.Views;
using NorsaLix.Views.Custom.BottomSheet;
using NorsaLix.Views.Custom.InteractiveGrid;
using NorsaLix.Views.Instruments;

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
        // What the screen shows goes to the file NORSALIX_TEST_LOG names, if any.
        var log = Environment.GetEnvironmentVariable("NORSALIX_TEST_LOG");
        Host = new Host(dataFolder) { Show = s => { if (log is not null) File.AppendAllText(log, s + Environment.NewLine); } };
        Host.MainThread.Report = Host.Show;
    }

    public static string NewDataFolder() => Path.Combine(Path.GetTempPath(), "norsalix-tests", Guid.NewGuid().ToString("N"));

    public static async Task<AppSession> Start(string? dataFolder = null)
    {
        // On a phone each start is a new process: no language is applied yet, and the sign-in
        // page's first-start flag is set again.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
        typeof(ConnectionPage).GetField("firstStart", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, true);
        var session = new AppSession(dataFolder ?? NewDataFolder());
        Snackbar.Shown += (snackbar, _) => { lock (session.Snackbars) session.Snackbars.Add(((Snackbar)snackbar!).Text); };
        await session.Host.Start();
        return session;
    }

    public IServiceProvider Services => Host.Window.Handler!.MauiContext!.Services;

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

    /// <summary>
    /// The row the list's item template makes for one item, as the phone's list view does.
    /// </summary>
    public Task<View> Row(ItemsView list, object item) => OnMain(() =>
    {
        var row = (View)list.ItemTemplate.CreateContent();
        list.AddLogicalChild(row);
        row.BindingContext = item;
        return row;
    });

    /// <summary>
    /// The row of the first item that matches, in the page's list, once the item is there.
    /// </summary>
    public async Task<View> Row<T>(Page page, IEnumerable<T> items, Func<T, bool> match) where T : class
    {
        var item = await WaitFor(() => items.FirstOrDefault(match));
        return await Row(await OnMain(() => Screen.Find<CollectionView>(page).First()), item);
    }

    /// <summary>
    /// A tap on an interactive grid, as the Android click listener gives it.
    /// </summary>
    public Task Tap(InteractiveGrid grid) => OnMain(() =>
        typeof(InteractiveGrid).GetMethod("ExecuteTapInteraction", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [grid]));

    /// <summary>
    /// A long press on an interactive grid, as the Android long-click listener gives it.
    /// </summary>
    public Task LongPress(InteractiveGrid grid) => OnMain(() =>
        typeof(InteractiveGrid).GetMethod("ExecuteLongPressInteraction", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [grid]));

    /// <summary>
    /// A tap on the named view's tap gesture, as the platform gives it.
    /// </summary>
    public Task TapOn(Element page, string name) => TapOn(page.FindByName<View>(name));

    /// <summary>
    /// A tap on the view, or on the first view inside it that takes taps.
    /// </summary>
    public Task TapOn(View view) => OnMain(() =>
    {
        var target = new[] { view }.Concat(Screen.Find<View>(view)).First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
        var tap = target.GestureRecognizers.OfType<TapGestureRecognizer>().First();
        return typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(tap, [target, null]);
    });

    /// <summary>
    /// A tap on the view of the page whose tap gesture runs the command.
    /// </summary>
    public async Task TapOn(Element page, System.Windows.Input.ICommand command) =>
        await TapOn(await OnMain(() => Screen.Find<View>(page).First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.Command == command))));

    /// <summary>
    /// Opens the bottom sheet inside the view and chooses the entry with that text.
    /// </summary>
    public Task ChooseInSheet(Element view, string choice) => OnMain(async () =>
    {
        Host.Settings.ActionSheetAnswer = _ => choice;
        await Screen.Find<BottomSheet>(view).Single().Open();
    });

    /// <summary>
    /// The texts of the snackbars shown since this session started.
    /// </summary>
    public List<string> Snackbars { get; } = new();

    /// <summary>
    /// Shows another tab of the Shell's current item.
    /// </summary>
    public Task<TPage> ShowTab<TPage>(int index) where TPage : Page
    {
        OnMain(() =>
        {
            var item = ((Shell)Host.Window.Page!).CurrentItem;
            item.CurrentItem = item.Items[index];
            return true;
        });
        return WaitForPage<TPage>();
    }

    /// <summary>
    /// Signs in through the sign-in page and waits for the first page of instruments.
    /// </summary>
    public async Task<InstrumentsListPage> SignIn(string login = "j.martin")
    {
        await Connect(await WaitForPage<ConnectionPage>(), login, "Password1!");
        return await WaitForList();
    }

    /// <summary>
    /// Types the login and password on the sign-in page and runs its connect command.
    /// </summary>
    public Task Connect(ConnectionPage page, string login, string password) => OnMain(async () =>
    {
        page.ConnectionVM.Login = login;
        page.ConnectionVM.Password = password;
        await page.ConnectionVM.ConnectCommand.ExecuteAsync(null);
    });

    /// <summary>
    /// Waits for the instruments list to show, once it has loaded.
    /// </summary>
    public async Task<InstrumentsListPage> WaitForList()
    {
        var list = await WaitForPage<InstrumentsListPage>();
        return await WaitFor(() => list.InstrumentsVM.IsRefreshing || list.InstrumentsVM.IsLoading || list.InstrumentsVM.Items.Count == 0 ? null : list);
    }
}

// Stand-in for the Android device and MAUI's Android layer (the Android host stand-in): it starts
// NorsaLix as MainApplication does, gives it a main thread, a window and plain handlers, follows
// its pages, answers its alerts and gives MAUI Essentials their platform part.
using CommunityToolkit.Maui.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls.Internals;
using NorsaLix;
using NorsaLix.Services.Device;
using NorsaLix.Services.ExternalStorage;
using NorsaLix.Views.Custom.NativeCameraView;

namespace AndroidHost;

public sealed class HostSettings
{
    /// <summary>The picture the camera takes for the media picker.</summary>
    public string? PhotoFile { get; set; } = Environment.GetEnvironmentVariable("NORSALIX_PHOTO");

    /// <summary>Whether the user refuses the app the camera, as Android's permission prompt lets them.</summary>
    public bool CameraPermissionDenied { get; set; }

    /// <summary>The image file the camera sees.</summary>
    public string? CameraImageFile { get; set; } = Environment.GetEnvironmentVariable("NORSALIX_CAMERA_IMAGE");

    /// <summary>The alert's answer: its accept button unless this says otherwise.</summary>
    public Func<AlertArguments, bool>? AlertAnswer { get; set; }

    /// <summary>The button chosen on an action sheet: none unless this says otherwise.</summary>
    public Func<ActionSheetArguments, string?>? ActionSheetAnswer { get; set; }
}

public sealed class Host
{
    public MainThreadLoop MainThread { get; } = new();
    public HostSettings Settings { get; } = new();
    public string DataFolder { get; }
    public HostLauncher Launcher { get; }
    public List<AlertArguments> Alerts { get; } = new();
    public Action<string> Show { get; set; } = Console.WriteLine;
    public MauiApp MauiApp { get; private set; } = null!;
    public Window Window { get; private set; } = null!;
    private IMauiContext _windowContext = null!;
    private Page? _shownPage;

    public Host(string dataFolder)
    {
        DataFolder = Directory.CreateDirectory(dataFolder).FullName;
        Launcher = new HostLauncher(s => Show(s));
    }

    /// <summary>
    /// The app's current page: the top modal page, else the Shell's page.
    /// </summary>
    public Page? CurrentPage =>
        Window.Navigation.ModalStack.LastOrDefault() ?? (Window.Page as Shell)?.CurrentPage ?? Window.Page;

    public Task Start() => MainThread.Invoke(() =>
    {
        DispatcherProvider.SetCurrent(MainThread);
        Essentials.Install(typeof(SecureStorage), "SetDefault", new FileStore(Path.Combine(DataFolder, "secure-storage.json")));
        Essentials.Install(typeof(Preferences), "SetDefault", new FilePreferences(new FileStore(Path.Combine(DataFolder, "preferences.json"))));
        Essentials.Install(typeof(FileSystem), "SetCurrent", new HostFileSystem(DataFolder));
        Essentials.Install(typeof(Microsoft.Maui.ApplicationModel.Launcher), "SetDefault", Launcher);
        Essentials.Install(typeof(MediaPicker), "SetDefault", new HostMediaPicker(Settings));
        Essentials.Install(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo());

        MauiApp = MauiProgram.CreateMauiApp(builder =>
        {
            builder.Services.AddTransient<IGetDeviceInfo, HostGetDeviceInfo>();
            builder.Services.AddScoped<IGetDownloadFullPath>(_ => new HostGetDownloadFullPath(Path.Combine(DataFolder, "Download")));
            builder.Services.AddSingleton(AlertAnswerer.SubscriptionType, AlertAnswerer.Create(this));
            builder.Services.AddSingleton(Settings);
            builder.ConfigureMauiHandlers(h => h.AddHandler<INativeCameraView, HostCameraHandler>());
        });

        CommunityToolkit.Maui.Alerts.Snackbar.Shown += (snackbar, _) => Show($"[snackbar] {((ISnackbar)snackbar!).Text}");

        var app = (Application)MauiApp.Services.GetRequiredService<IApplication>();
        Attach(app, new MauiContext(MauiApp.Services));
        // The window's scope holds the scoped view models of the pages it shows, as on Android.
        _windowContext = new MauiContext(MauiApp.Services.CreateScope().ServiceProvider);
        Window = (Window)((IApplication)app).CreateWindow(new ActivationState(_windowContext));
        Attach(Window, _windowContext);
        Window.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Window.Page))
                ShowPage(Window.Page);
        };
        Window.ModalPushed += (_, e) => ShowPage(e.Modal);
        Window.ModalPopped += (_, _) => ShowPage(CurrentPage);
        ShowPage(Window.Page);
        return Task.CompletedTask;
    });

    private void Attach(Element element, IMauiContext context)
    {
        if (element.Handler is not null)
            return;
        IElementHandler handler = element switch
        {
            Microsoft.Maui.Controls.Window => new PlainWindowHandler(),
            // The camera view takes the handler registered for it.
            INativeCameraView => context.Handlers.GetHandler(typeof(INativeCameraView))!,
            IView => new PlainViewHandler(),
            _ => new PlainElementHandler(),
        };
        handler.SetMauiContext(context);
        element.Handler = handler;
    }

    // Children first: on Android a view's content has its handlers by the time the view's own
    // HandlerChanged is raised.
    private void AttachTree(Element element)
    {
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            AttachTree(child);
        Attach(element, _windowContext);
    }

    private void ShowPage(Page? page)
    {
        if (page is null)
            return;
        AttachTree(page);
        if (page is Shell shell)
        {
            shell.Navigated -= OnShellNavigated;
            shell.Navigated += OnShellNavigated;
            shell.PropertyChanged -= OnShellPropertyChanged;
            shell.PropertyChanged += OnShellPropertyChanged;
            ShowShellContent(shell);
        }
        else
        {
            page.DescendantAdded -= OnDescendantAdded;
            page.DescendantAdded += OnDescendantAdded;
            if (page != _shownPage)
                Show(Screen.Describe(page));
            _shownPage = page;
        }
    }

    private void OnDescendantAdded(object? sender, ElementEventArgs e) => AttachTree(e.Element);

    private void OnShellNavigated(object? sender, ShellNavigatedEventArgs e) => ShowShellContent((Shell)sender!);

    private void OnShellPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // A move to another item or tab shows its page, as the Shell's renderer does.
        if (e.PropertyName is nameof(Shell.CurrentItem) or nameof(Shell.CurrentState))
            ShowShellContent((Shell)sender!);
    }

    /// <summary>
    /// Creates the page of the Shell's current content, as the Shell's Android renderer does when
    /// it shows it.
    /// </summary>
    private void ShowShellContent(Shell shell)
    {
        if (shell.CurrentItem?.CurrentItem?.CurrentItem is not IShellContentController content)
            return;
        var page = content.GetOrCreateContent();
        if (page is not null && Window.Navigation.ModalStack.Count == 0)
            ShowPage(page);
        else if (page is not null)
            AttachTree(page);
    }
}

/// <summary>
/// This machine as the device: its id is stable across starts.
/// </summary>
public sealed class HostGetDeviceInfo : GetDeviceInfo
{
    public override string GetDeviceID()
    {
        var machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(machineId)))[..16].ToLowerInvariant();
    }
}

/// <summary>
/// The Download folder of this host; an existing name gets _1, _2 … before its extension, as on
/// Android.
/// </summary>
public sealed class HostGetDownloadFullPath(string downloadFolder) : IGetDownloadFullPath
{
    public string GetDownloadFullPath(string filename)
    {
        Directory.CreateDirectory(downloadFolder);
        var filePath = Path.Combine(downloadFolder, filename);
        for (var count = 1; File.Exists(filePath); count++)
            filePath = Path.Combine(downloadFolder, $"{Path.GetFileNameWithoutExtension(filename)}_{count}{Path.GetExtension(filename)}");
        return filePath;
    }
}

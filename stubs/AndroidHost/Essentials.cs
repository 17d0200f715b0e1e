// Stand-in for the Android part of MAUI Essentials (part of the Android host stand-in): secure
// storage and preferences kept in files of the host's data folder, the app's folders and package
// files, the launcher, the camera of the media picker and the device's name.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace AndroidHost;

/// <summary>
/// String values kept in a JSON file; every change is written at once, so a restart finds them.
/// </summary>
public sealed class FileStore(string path) : ISecureStorage
{
    private readonly object _lock = new();

    private Dictionary<string, string> Read() =>
        File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))! : new();

    private void Change(Action<Dictionary<string, string>> change)
    {
        lock (_lock)
        {
            var values = Read();
            change(values);
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }

    public string? Get(string key)
    {
        lock (_lock)
            return Read().GetValueOrDefault(key);
    }

    public void Set(string key, string value) => Change(v => v[key] = value);

    // Completed at once: the app waits on some of these reads synchronously.
    public Task<string?> GetAsync(string key) => Task.FromResult(Get(key));

    public Task SetAsync(string key, string value)
    {
        Set(key, value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var removed = false;
        Change(v => removed = v.Remove(key));
        return removed;
    }

    public void RemoveAll() => Change(v => v.Clear());
}

public sealed class FilePreferences(FileStore store) : IPreferences
{
    private static string Key(string key, string? sharedName) => sharedName is null ? key : $"{sharedName}:{key}";

    public bool ContainsKey(string key, string? sharedName = null) => store.Get(Key(key, sharedName)) is not null;

    public void Remove(string key, string? sharedName = null) => store.Remove(Key(key, sharedName));

    public void Clear(string? sharedName = null) => store.RemoveAll();

    public void Set<T>(string key, T value, string? sharedName = null) => store.Set(Key(key, sharedName), JsonSerializer.Serialize(value));

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        var value = store.Get(Key(key, sharedName));
        return value is null ? defaultValue : JsonSerializer.Deserialize<T>(value)!;
    }
}

public sealed class HostFileSystem(string dataFolder) : IFileSystem
{
    public string CacheDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;

    public string AppDataDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName;

    // The app's package files are its Resources/Raw folder, copied beside the app's assembly.
    private static string PackagePath(string filename) =>
        Path.Combine(Path.GetDirectoryName(typeof(NorsaLix.App).Assembly.Location)!, "Resources", "Raw", filename);

    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(PackagePath(filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(PackagePath(filename)));
}

/// <summary>
/// Shows what it is asked to open, as the phone would hand it to another app.
/// </summary>
public sealed class HostLauncher(Action<string> show) : ILauncher
{
    public List<string> Opened { get; } = new();

    private Task<bool> Open(string what)
    {
        Opened.Add(what);
        show($"[launcher] opens {what}");
        return Task.FromResult(true);
    }

    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri) => Open(uri.ToString());

    public Task<bool> OpenAsync(OpenFileRequest request) => Open(request.File!.FullPath);

    public Task<bool> TryOpenAsync(Uri uri) => Open(uri.ToString());
}

/// <summary>
/// The camera takes the picture named by the host's setting.
/// </summary>
public sealed class HostMediaPicker(HostSettings settings) : IMediaPicker
{
    public bool IsCaptureSupported => true;

    // The picture's type follows its file's extension, as a camera's file does. A refused camera
    // permission throws, as MAUI's Android media picker does.
    public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) =>
        settings.CameraPermissionDenied ? Task.FromException<FileResult?>(new PermissionException("Camera permission was denied.")) :
        Task.FromResult(settings.PhotoFile is { } photo && File.Exists(photo)
            ? HostFileResult.Create(photo, Path.GetExtension(photo).ToLowerInvariant() switch { ".png" => "image/png", ".jpg" or ".jpeg" => "image/jpeg", _ => "application/octet-stream" })
            : null);

    public Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) => CapturePhotoAsync(options);

    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();

    public Task<FileResult?> PickVideoAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();

    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();

    public Task<FileResult?> CaptureVideoAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();
}

public sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "AndroidHost";
    public string Manufacturer => "NorsaLix";
    public string Name => Environment.MachineName;
    public string VersionString => Environment.OSVersion.VersionString;
    public Version Version => Environment.OSVersion.Version;
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}

public static class Essentials
{
    /// <summary>
    /// Gives each Essentials API its implementation through MAUI's own internal setter, as the
    /// Android layer does.
    /// </summary>
    public static void Install(Type api, string setter, object implementation) =>
        api.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, [implementation.GetType().GetInterfaces().First(i => i.Namespace!.StartsWith("Microsoft.Maui"))])!
            .Invoke(null, [implementation]);
}

/*
 * Runs the built test API as a child process. StartFresh stops any previous run, so each start
 * comes back with its seeded data. It launches the API's dll from the build output matching the
 * tests' configuration, then polls the port until it accepts connections. Stop kills the process
 * and clears the field.
 */
using System.Diagnostics;
using System.Net.Sockets;

namespace NorsaLix.Tests;

/// <summary>
/// The API stand-in, started fresh (its seeded data) on the URL of the app's appsettings.json.
/// </summary>
public static class ApiServer
{
    /// <summary>
    /// The running test API, or null; StartFresh and Stop are the only writers.
    /// </summary>
    private static Process? _process;

    /// <summary>The stand-in's source folder.</summary>
    public static string Folder
    {
        get
        {
            var root = AppContext.BaseDirectory;
            // Climbs up from the test binaries' folder until it reaches one that contains a stubs
            // folder.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root)!;
            return Path.Combine(root, "stubs", "NorsaLixApi");
        }
    }

    public static async Task StartFresh()
    {
        Stop();
        // The output folder's parent names the configuration: for a base folder ending in
        // bin/Debug/net10.0/, the trimmed path's parent is bin/Debug, which gives Debug.
        var configuration = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/'))!);
        var output = Path.Combine(Folder, "bin", configuration, "net10.0");
        _process = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(output, "NorsaLixApi.dll"))
        {
            WorkingDirectory = output,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        })!;
        // Each start adds another handler; extra Stop calls do nothing once the field is null.
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Stop();
        // Up to 100 tries, with a 100 ms pause after each refused connection, which is roughly ten
        // seconds before giving up.
        for (var i = 0; i < 100; i++)
        {
            try
            {
                using var client = new TcpClient();
                await client.ConnectAsync("127.0.0.1", 5080);
                return;
            }
            catch (SocketException)
            {
                await Task.Delay(100);
            }
        }
        throw new TimeoutException("The API stand-in did not start.");
    }

    /// <summary>Stops the stand-in, as a server out of reach.</summary>
    public static void Stop()
    {
        // Only a process that is still running is killed; WaitForExit makes sure it has ended
        // before a new one can start.
        if (_process is { HasExited: false })
        {
            _process.Kill();
            _process.WaitForExit();
        }
        _process = null;
    }
}

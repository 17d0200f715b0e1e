// The start program on this machine (part of the Android host stand-in): starts NorsaLix as
// Android does, prints what the screen shows, and runs until its input closes.
using AndroidHost;

var dataFolder = Environment.GetEnvironmentVariable("NORSALIX_HOST_DATA")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NorsaLix.AndroidHost");
var host = new Host(dataFolder);
await host.Start();
Console.WriteLine($"NorsaLix runs on the Android host stand-in (data in {host.DataFolder}); close the input to stop.");
while (Console.ReadLine() is not null)
{
}

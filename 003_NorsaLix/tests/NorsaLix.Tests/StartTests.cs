/*
 * Seeds the secure-storage file with a last login before the app starts. Then it checks that the
 * sign-in page shows version 1.0.0 and fills its login from that saved value.
 */
using AndroidHost;
using NorsaLix.Views;

namespace NorsaLix.Tests;

public class StartTests
{
    [Fact]
    public async Task App_opens_on_the_sign_in_page_with_the_version_and_the_last_login()
    {
        var dataFolder = AppSession.NewDataFolder();
        Directory.CreateDirectory(dataFolder);
        // The file name and key must match the secure storage the host installs in the data
        // folder.
        new FileStore(Path.Combine(dataFolder, "secure-storage.json")).Set("bralanorLastLogin", "j.martin");

        var app = await AppSession.Start(dataFolder);
        var page = await app.WaitForPage<ConnectionPage>();

        var texts = await app.OnMain(() => Screen.Describe(page));
        Assert.Contains("1.0.0", texts);
        Assert.Equal("j.martin", await app.WaitFor(() => page.ConnectionVM.Login is { Length: > 0 } login ? login : null));
    }
}

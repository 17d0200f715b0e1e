/*
 * End-to-end tests that run the app against a freshly seeded test API. The first test opens the
 * about page from the instruments list and checks the version text and the two links it opens. It
 * then leaves the page twice, once by the header's back command and once by the system back
 * button. The second test signs out, then restarts in the same data folder to check what was kept
 * and what was cleared.
 */
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Services.Storage.Connection;
using NorsaLix.Services.Storage.Filters;
using NorsaLix.Views;
using NorsaLix.Views.About;
using NorsaLix.Views.Custom.Header;
using NorsaLix.Views.Instruments;

namespace NorsaLix.Tests;

public class AboutAndSignOutTests
{
    [Fact]
    public async Task About_shows_the_version_opens_its_links_and_closes_both_ways()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();

        await app.OnMain(() => list.AboutPageNavVM.OpenAboutPageCommand.ExecuteAsync(null));
        var about = await app.WaitForPage<AboutPage>();
        // WaitFor returns the page text once it holds the version number; a null result keeps it
        // polling.
        Assert.Contains("Version 1.0.0", await app.WaitFor(() => Screen.Describe(about) is var t && t.Contains("1.0.0") ? t : null));
        // Every view with a gesture recognizer counts as a link; the list is built on the main
        // thread, then each view is tapped in turn.
        foreach (var link in await app.OnMain(() => Screen.Find<View>(about).Where(v => v.GestureRecognizers.Count > 0).ToList()))
            await app.TapOn(link);
        // The host's launcher records each target it opens; exactly two are expected, indexed in
        // tap order.
        await app.WaitFor(() => app.Host.Launcher.Opened.Count == 2 ? app : null);
        Assert.Equal("https://example.com/privacy-policy", app.Host.Launcher.Opened[0]);
        // The second target is a local file, so its contents are read to check the opening line.
        Assert.StartsWith("NorsaLix uses the following open source software.", File.ReadAllText(app.Host.Launcher.Opened[1]));

        // Returning true selects the value-returning OnMain overload, because Execute itself
        // returns nothing.
        await app.OnMain(() => { Screen.Find<Header>(about).Single().BackCommand.Execute(null); return true; });
        await app.WaitForPage<InstrumentsListPage>();
        await app.OnMain(() => list.AboutPageNavVM.OpenAboutPageCommand.ExecuteAsync(null));
        about = await app.WaitForPage<AboutPage>();
        // The about page is opened a second time so that the system back button is also shown to
        // return to the list.
        await app.OnMain(() => about.SendBackButtonPressed());
        await app.WaitForPage<InstrumentsListPage>();
    }

    [Fact]
    public async Task Sign_out_clears_the_session_and_filters_and_the_next_start_asks_to_sign_in()
    {
        await ApiServer.StartFresh();
        // Both sessions use this folder, so the restarted app sees what the first session stored.
        var dataFolder = AppSession.NewDataFolder();
        var app = await AppSession.Start(dataFolder);
        var list = await app.SignIn();
        // A global filter is stored first, so that sign-out can be shown to clear it.
        await app.OnMain(() => app.Services.GetRequiredService<IFiltersStorageService>().SetGlobalFilter("Caliper"));

        await app.OnMain(() => list.DisconnectionVM.DisconnectCommand.ExecuteAsync(null));

        var signIn = await app.WaitForPage<ConnectionPage>();
        // After sign-out there is no refresh token and no search filter.
        Assert.Null(await app.OnMain(() => app.Services.GetRequiredService<IConnectionStorageService>().GetRefreshToken()));
        Assert.Null(await app.OnMain(() => app.Services.GetRequiredService<IFiltersStorageService>().LoadInstrumentFilters().Search));

        var restarted = await AppSession.Start(dataFolder);
        var page = await restarted.WaitForPage<ConnectionPage>();
        // Waits until the sign-in model reports ready before checking the current page and the
        // login.
        await restarted.WaitFor(() => page.ConnectionVM.IsReady ? page : null);
        // The sign-in page must be the page on screen, not merely one pushed somewhere in the
        // navigation.
        Assert.Same(page, await restarted.OnMain(() => restarted.Host.CurrentPage));
        // The last login survives both sign-out and restart, and is filled in for the next
        // sign-in.
        Assert.Equal("j.martin", page.ConnectionVM.Login);
    }
}

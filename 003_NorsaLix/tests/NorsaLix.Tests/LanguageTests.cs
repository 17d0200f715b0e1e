/*
 * Checks that a language chosen on the sign-in page replaces its texts and survives a restart.
 * Setting CurrentCulture rebuilds the sign-in page, so the test waits for a different
 * ConnectionPage instance. A second session on the same data folder then opens in that language.
 */
using AndroidHost;
using NorsaLix.Views;

namespace NorsaLix.Tests;

public class LanguageTests
{
    [Fact]
    public async Task Choosing_a_language_changes_the_texts_and_is_kept_across_starts()
    {
        var dataFolder = AppSession.NewDataFolder();
        var app = await AppSession.Start(dataFolder);
        var french = await app.WaitForPage<ConnectionPage>();
        Assert.Contains("[Connexion]", await app.OnMain(() => Screen.Describe(french)));

        await app.OnMain(() => french.CultureVM.CurrentCulture = french.CultureVM.Cultures.Single(c => c.Code == "it-IT"));
        var italian = await app.WaitFor(() => app.Host.CurrentPage is ConnectionPage page && page != french ? page : null);
        Assert.Contains("[Accedi]", await app.OnMain(() => Screen.Describe(italian)));

        var restarted = await AppSession.Start(dataFolder);
        var page = await restarted.WaitForPage<ConnectionPage>();
        Assert.Contains("[Accedi]", await restarted.OnMain(() => Screen.Describe(page)));
    }
}

/*
 * Runs the app's sign-in page against the test API server and checks where each attempt ends. A
 * success reaches the instruments list with 20 items and shows a confirmation alert. A refusal
 * keeps the same page and shows a resource error text. A stopped server gives the cannot-reach
 * text. Each test restarts or stops the server before the app starts, so no test relies on
 * another's server state.
 */
using NorsaLix.Resources.Strings;
using NorsaLix.Views;
using NorsaLix.Views.Instruments;

namespace NorsaLix.Tests;

public class SignInTests
{
    /// <summary>
    /// Each test needs both the running app and its sign-in page. Passing a data folder lets a
    /// later start reuse what an earlier one saved.
    /// </summary>
    private static async Task<(AppSession App, ConnectionPage Page)> StartOnSignIn(string? dataFolder = null)
    {
        var app = await AppSession.Start(dataFolder);
        return (app, await app.WaitForPage<ConnectionPage>());
    }

    [Theory]
    [InlineData("j.martin", "Aucun appareil utilisateur")]
    [InlineData("p.durand", "Un autre appareil utilisateur 'Paul's phone'")]
    public async Task Sign_in_associates_the_device_and_opens_the_first_page_of_instruments(string login, string confirmation)
    {
        await ApiServer.StartFresh();
        var (app, page) = await StartOnSignIn();

        await app.Connect(page, login, "Password1!");

        var list = await app.WaitForPage<InstrumentsListPage>();
        // The lambda gives null until the list holds exactly 20 items, so the wait ends only once
        // the first page has loaded.
        await app.WaitFor(() => list.InstrumentsVM.Items.Count == 20 ? list : null);
        // Every alert the app shows is recorded in Host.Alerts. StartsWith limits the check to the
        // opening words of a matching message.
        Assert.Contains(app.Host.Alerts, a => a.Message.StartsWith(confirmation));
    }

    [Theory]
    [InlineData("j.martin", "", nameof(AppResources.ConnectionPage_Error_MissingCredentials))]
    [InlineData("j.martin", "wrong", nameof(AppResources.ConnectionPage_Error_InvalidCredentials))]
    [InlineData("office", "Password1!", nameof(AppResources.ConnectionPage_Error_MobileAppUnauthorized))]
    [InlineData("suspended", "Password1!", nameof(AppResources.ConnectionPage_Error_AccountSuspended))]
    [InlineData("blocked", "Password1!", nameof(AppResources.ConnectionPage_Error_AccountBlocked))]
    [InlineData("expired", "Password1!", nameof(AppResources.ConnectionPage_Error_AccountExpired))]
    public async Task Refused_sign_in_stays_on_the_page_with_its_message(string login, string password, string message)
    {
        await ApiServer.StartFresh();
        var (app, page) = await StartOnSignIn();

        await app.Connect(page, login, password);

        // The expected text is fetched by resource name, so the InlineData carries names checked
        // by nameof rather than the localised strings.
        Assert.Equal(AppResources.ResourceManager.GetString(message), await app.OnMain(() => page.ConnectionVM.Result));
        // Checking the same reference proves that a refused sign-in did not navigate away from the
        // page.
        Assert.Same(page, await app.OnMain(() => app.Host.CurrentPage));
    }

    [Fact]
    public async Task Sign_in_with_the_server_out_of_reach_says_it_cannot_be_reached()
    {
        // The server is stopped rather than restarted, so the connection itself fails.
        ApiServer.Stop();
        var (app, page) = await StartOnSignIn();

        await app.Connect(page, "j.martin", "Password1!");

        Assert.Equal(AppResources.ConnectionPage_Error_CannotAccessAPI, await app.OnMain(() => page.ConnectionVM.Result));
    }

    [Fact]
    public async Task A_saved_session_signs_in_by_itself_and_a_refused_token_returns_to_sign_in()
    {
        await ApiServer.StartFresh();
        // Both starts use one data folder, so the second start finds the session the first one
        // saved.
        var dataFolder = AppSession.NewDataFolder();
        var (first, page) = await StartOnSignIn(dataFolder);
        await first.Connect(page, "j.martin", "Password1!");
        await first.WaitForPage<InstrumentsListPage>();

        // A new start with the saved refresh token goes straight to the instruments.
        var again = await AppSession.Start(dataFolder);
        var list = await again.WaitForPage<InstrumentsListPage>();
        await again.WaitFor(() => list.InstrumentsVM.Items.Count == 20 ? list : null);

        // A server that no longer knows the access token answers 401.
        await ApiServer.StartFresh();
        await again.OnMain(() => list.InstrumentsVM.Refresh());
        var signIn = await again.WaitForPage<ConnectionPage>();
        // The wait is for a non-empty Result, because the sign-in page can appear before its
        // message is set.
        Assert.Equal(AppResources.ConnectionPage_Error_AccessExpired, await again.WaitFor(() => signIn.ConnectionVM.Result is { Length: > 0 } result ? result : null));
    }
}

/*
 * Exercises an instrument's interventions tab and the intervention edit form against a fresh
 * server. OpenInterventions starts the server and a session, signs in, and opens the details of
 * the instrument at a given list index. It then shows tab 2 and waits for rows. Row and Validate
 * are shared by the tests below. The tests cover create, edit and deferred delete with undo, and
 * the name selector's search, back handling and error when the server stops. They also cover
 * opening an attached document and creating one intervention per selected instrument.
 */
using AndroidHost;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Resources.Strings;
using NorsaLix.Views.Custom.InteractiveGrid;
using NorsaLix.Views.Instruments.Details;
using NorsaLix.Views.Instruments.Details.Edit;
using NorsaLix.Views.Instruments.Details.Interventions;

namespace NorsaLix.Tests;

public class InterventionsTests
{
    /// <summary>
    /// Returns once the list is neither refreshing nor empty, so callers must pick an instrument
    /// whose tab has interventions; indexes 4 and 1 are used.
    /// </summary>
    private static async Task<(AppSession App, InterventionsListPage Page)> OpenInterventions(int index)
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        await DetailsTests.OpenDetails(app, list, index);
        var page = await app.ShowTab<InterventionsListPage>(2);
        // Checking IsRefreshing as well keeps the caller from reading Items while a refresh is
        // replacing them.
        await app.WaitFor(() => page.InterventionsVM.IsRefreshing || page.InterventionsVM.Items.Count == 0 ? null : page);
        return (app, page);
    }

    private static Task<View> Row(AppSession app, InterventionsListPage page, string name) =>
        app.Row(page, page.InterventionsVM.Items, i => i.Name == name);

    /// <summary>
    /// fill runs on the main thread, then the frame named validateInterventionFrame is tapped. The
    /// returned page is the one passed in.
    /// </summary>
    private static async Task<InterventionEditPage> Validate(AppSession app, InterventionEditPage edit, Action<InterventionEditPage> fill)
    {
        await app.OnMain(() => { fill(edit); return true; });
        await app.TapOn(edit, "validateInterventionFrame");
        return edit;
    }

    [Fact]
    public async Task Interventions_are_created_edited_and_deleted_with_undo()
    {
        var (app, page) = await OpenInterventions(4);

        await DetailsTests.TapHeaderItem(app, page, "more_time_black");
        var edit = await app.WaitForPage<InterventionEditPage>();
        // The worker field is filled after the page appears. Once it is non-null, the form is
        // ready for input.
        await app.WaitFor(() => edit.InterventionManagementVM?.Worker);
        Assert.Equal("Julie Martin", edit.InterventionManagementVM.Worker);
        // An empty name is refused with the missing-name snackbar.
        await Validate(app, edit, e => e.InterventionManagementVM.InterventionName = "");
        await app.WaitFor(() => app.Snackbars.FirstOrDefault(s => s == AppResources.InstrumentsInterventionPage_MissingField_Name));
        await Validate(app, edit, e => e.InterventionManagementVM.InterventionName = "Cleaning");
        await app.WaitFor(() => page.InterventionsVM.Items.FirstOrDefault(i => i.Name == "Cleaning"));

        // The form starts with the last name used; the same name on the same day is refused.
        await DetailsTests.TapHeaderItem(app, page, "more_time_black");
        edit = await app.WaitForPage<InterventionEditPage>();
        await app.WaitFor(() => edit.InterventionManagementVM?.InterventionName == "Cleaning" ? edit : null);
        // Validating unchanged submits the prefilled name on the same day, which comes back as the
        // existing-intervention error.
        await Validate(app, edit, _ => { });
        await app.WaitFor(() => app.Snackbars.FirstOrDefault(s => s == AppResources.Errors_BadRequest_InvalidBody_ExistingIntervention));
        // Back leaves the refused form without saving and returns to the list.
        await app.OnMain(() => edit.SendBackButtonPressed());
        await app.WaitForPage<InterventionsListPage>();

        await app.ChooseInSheet(await Row(app, page, "Cleaning"), AppResources.InstrumentsInterventionPage_Edit);
        edit = await app.WaitForPage<InterventionEditPage>();
        // Waiting for the loaded name means the form holds the intervention's fields before
        // Comment is set.
        await app.WaitFor(() => edit.InterventionManagementVM?.InterventionName == "Cleaning" ? edit : null);
        await Validate(app, edit, e => e.InterventionManagementVM.Comment = "Dust removed");
        await app.WaitFor(() => page.InterventionsVM.Items.FirstOrDefault(i => i.Comment == "Dust removed"));

        // Deleted at once on screen; Cancel brings it back and the server keeps it.
        CommunityToolkit.Maui.Alerts.Snackbar? undo = null;
        // Shown is static, so undo holds the last snackbar shown, here the delete's.
        CommunityToolkit.Maui.Alerts.Snackbar.Shown += (s, _) => undo = (CommunityToolkit.Maui.Alerts.Snackbar)s!;
        await app.ChooseInSheet(await Row(app, page, "Cleaning"), AppResources.InstrumentsInterventionPage_Delete);
        Assert.False(await app.OnMain(() => page.InterventionsVM.Items.Any(i => i.Name == "Cleaning")));
        await app.WaitFor(() => undo);
        await app.OnMain(() => { undo!.Action!(); return true; });
        await app.WaitFor(() => page.InterventionsVM.Items.FirstOrDefault(i => i.Name == "Cleaning"));
        // Six seconds outlasts the snackbar, so the refresh from the server shows that the cancel
        // stopped the deletion.
        await Task.Delay(TimeSpan.FromSeconds(6));
        await app.OnMain(() => page.InterventionsVM.Refresh());
        Assert.True(await app.OnMain(() => page.InterventionsVM.Items.Any(i => i.Name == "Cleaning")));

        // Without Cancel the server deletes it once the snackbar is gone.
        await app.ChooseInSheet(await Row(app, page, "Cleaning"), AppResources.InstrumentsInterventionPage_Delete);
        // The same wait, this time with no cancel.
        await Task.Delay(TimeSpan.FromSeconds(6));
        await app.OnMain(() => page.InterventionsVM.Refresh());
        Assert.False(await app.OnMain(() => page.InterventionsVM.Items.Any(i => i.Name == "Cleaning")));
    }

    [Fact]
    public async Task The_name_selector_searches_whole_names_and_reports_an_unreachable_server_as_a_network_issue()
    {
        var (app, page) = await OpenInterventions(4);
        await DetailsTests.TapHeaderItem(app, page, "more_time_black");
        var edit = await app.WaitForPage<InterventionEditPage>();
        await app.WaitFor(() => edit.InterventionManagementVM?.Worker);

        // A name holding "&" is searched for whole, not up to the "&".
        await app.TapOn(edit, edit.InterventionManagementVM.OpenInterventionNameEditionCommand);
        var select = await app.WaitForPage<SelectFieldPage>();
        // More than one value means the unfiltered list has loaded before the search text is set.
        await app.WaitFor(() => select.PossibleValuesVM.Items.Count > 1 ? select : null);
        await app.OnMain(() => select.PossibleValuesVM.Value = "Inspection & cleaning");
        // The list pattern requires exactly the one value holding &, so the search was not cut at
        // the &.
        await app.WaitFor(() => select.PossibleValuesVM.Items is ["Inspection & cleaning"] ? select : null);

        // Back twice, as a hurried user does, closes the selector only.
        await app.OnMain(() => select.SendBackButtonPressed() && select.SendBackButtonPressed());
        // IsBusy clears once the selector has returned. The edit form, not the list, must then be
        // current.
        await app.WaitFor(() => edit.InterventionManagementVM.IsBusy ? null : edit);
        Assert.Same(edit, await app.OnMain(() => app.Host.CurrentPage));

        // A server out of reach is a network issue, with no other error, and the list stays empty.
        ApiServer.Stop();
        lock (app.Snackbars) app.Snackbars.Clear();
        await app.TapOn(edit, edit.InterventionManagementVM.OpenInterventionNameEditionCommand);
        select = await app.WaitForPage<SelectFieldPage>();
        // Waits for the first message and the end of the refresh, then half a second more so any
        // later snackbar is also collected.
        await app.WaitFor(() => app.Snackbars.Count > 0 && !select.PossibleValuesVM.IsRefreshing ? select : null);
        await Task.Delay(500);
        var shown = await app.OnMain(() => app.Snackbars.ToList());
        Assert.NotEmpty(shown);
        // Every collected message must be the network-issue text.
        Assert.All(shown, s => Assert.Equal(AppResources.Errors_NetworkIssue, s));
        Assert.Empty(select.PossibleValuesVM.Items);
    }

    [Fact]
    public async Task An_attached_document_is_downloaded_and_opened()
    {
        var (app, page) = await OpenInterventions(1);
        var row = await Row(app, page, "Verification");
        var documents = await app.OnMain(() => Screen.Find<CollectionView>(row).Single());
        // The tile is the row, in the nested documents view, bound to the only document of the
        // Verification intervention.
        var tile = await app.Row(documents, page.InterventionsVM.Items.First(i => i.Name == "Verification").Documents.Single());

        await app.TapOn(tile);

        var opened = await app.WaitFor(() => app.Host.Launcher.Opened.FirstOrDefault());
        // The file is saved in the data folder's Download folder under its server name and opened
        // through the host launcher. Its text shows that the content itself was fetched.
        Assert.Equal(Path.Combine(app.Host.DataFolder, "Download", "report-1.txt"), opened);
        Assert.StartsWith("Calibration report", File.ReadAllText(opened));
    }

    [Fact]
    public async Task One_intervention_is_created_for_each_instrument_selected_in_the_list()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        // Items 0 and 2 are selected, leaving item 1 out.
        var selected = new[] { list.InstrumentsVM.Items[0], list.InstrumentsVM.Items[2] };
        await app.LongPress((InteractiveGrid)await app.Row(list, selected, i => i == selected[0]));
        await app.Tap((InteractiveGrid)await app.Row(list, selected, i => i == selected[1]));

        // In selection mode the list shows the create icon. Tapping it opens one form for all
        // selected instruments.
        var createButton = await app.OnMain(() => Screen.Find<Image>(list).Single(i => i.Source is FileImageSource { File: "more_time_black" }));
        await app.TapOn(createButton);
        var edit = await app.WaitForPage<InterventionEditPage>();
        await app.WaitFor(() => edit.InterventionManagementVM?.Worker);
        await Validate(app, edit, e => e.InterventionManagementVM.InterventionName = "Cleaning");
        // After validation the app returns to the list.
        await app.WaitForPage<NorsaLix.Views.Instruments.InstrumentsListPage>();

        // GetRequiredService is called through its full static name because this file does not
        // import the DependencyInjection namespace.
        var service = await app.OnMain(() => Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<NorsaLix.Services.Instruments.Interventions.IInterventionsService>(app.Services));
        // Each selected instrument must have its own Cleaning intervention on the server.
        foreach (var instrument in selected)
            Assert.Contains(await app.OnMain(() => service.GetInterventionsByInstrumentId(instrument.Item.Id!, 1, 20)), i => i.Name == "Cleaning");
    }
}

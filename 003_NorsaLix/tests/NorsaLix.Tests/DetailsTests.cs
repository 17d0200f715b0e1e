/*
 * End-to-end tests of an instrument's details and editing, run against the seeded test API.
 * OpenDetails and TapHeaderItem are helpers that reach pages the way user input would: by building
 * a list row and tapping it, or by running a header item's tap. The tests walk the details and
 * periodicity tabs, edit fields through their field pages and save, and check refusals shown as
 * snackbars.
 */
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Services.Instruments;
using NorsaLix.ViewModels.Instruments;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.Resources.Strings;
using NorsaLix.ViewModels.Instruments.Details;
using NorsaLix.Views.Custom.Header;
using NorsaLix.Views.Custom.InteractiveGrid;
using NorsaLix.Views.Instruments.Details.Edit;
using NorsaLix.Views.Instruments;
using NorsaLix.Views.Instruments.Details;

namespace NorsaLix.Tests;

public class DetailsTests
{
    /// <summary>
    /// Builds the row for the item at the given index and taps it. It returns only once the details
    /// model holds that same instrument, because the page can appear before its data does.
    /// </summary>
    public static async Task<InstrumentInformationsPage> OpenDetails(AppSession app, InstrumentsListPage list, int index)
    {
        // The list page holds exactly one CollectionView; Single throws if there is any other
        // count.
        var collection = await app.OnMain(() => Screen.Find<CollectionView>(list).Single());
        var row = await app.Row(collection, list.InstrumentsVM.Items[index]);
        await app.Tap((InteractiveGrid)row);
        var details = await app.WaitForPage<InstrumentInformationsPage>();
        var id = list.InstrumentsVM.Items[index].Item.Id;
        await app.WaitFor(() => details.BindingContext is NorsaLix.ViewModels.Instruments.Details.InstrumentInformationsViewModel { Instrument.Id: { } loaded } && loaded == id ? details : null);
        return details;
    }

    [Fact]
    public async Task A_tapped_instrument_shows_its_details_and_periodicities()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();

        var details = await OpenDetails(app, list, 1);
        // The euro sign shows that the price fields have been rendered.
        var texts = await app.WaitFor(() => Screen.Describe(details) is var t && t.Contains('€') ? t : null);
        var instrument = list.InstrumentsVM.Items[1].Item;
        Assert.Contains(instrument.Identification!, texts);
        Assert.Contains(instrument.PurchasePrice.ToString(), texts);

        // Tab 1 of the Shell's current item is the periodicities list.
        var periodicities = await app.ShowTab<PeriodicitiesListPage>(1);
        // The seeded instrument at index 1 has two periodicities.
        await app.WaitFor(() => periodicities.PeriodicitiesVM.Items.Count == 2 ? periodicities : null);
        var collection = await app.OnMain(() => Screen.Find<CollectionView>(periodicities).Single());
        var rows = new List<string>();
        foreach (var periodicity in periodicities.PeriodicitiesVM.Items)
        {
            var row = await app.Row(collection, periodicity);
            // The row is placed in a throwaway ContentPage so that Describe can read it like a
            // screen.
            rows.Add(await app.OnMain(() => Screen.Describe(new ContentPage { Content = row })));
        }
        // Rows keep the list's order: the days periodicity first, then the weeks one.
        Assert.Contains("Jours", rows[0]);
        Assert.Contains("Semaines", rows[1]);

        // A true result means the back press was handled; it leaves the tabs and returns to the
        // list.
        Assert.True(await app.OnMain(() => periodicities.SendBackButtonPressed()));
        await app.WaitForPage<InstrumentsListPage>();
    }

    /// <summary>
    /// Picks the header item by its icon name and runs its tap directly, as the header's button
    /// click does.
    /// </summary>
    public static Task TapHeaderItem(AppSession app, Page page, string icon) =>
        app.OnMain(() =>
        {
            Screen.Find<Header>(page).Single().Items.Single(i => i.Icon == icon).ExecuteTapInteraction();
            return true;
        });

    [Fact]
    public async Task Editing_an_instrument_saves_the_new_values_and_shows_server_validation_errors()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        var details = await OpenDetails(app, list, 0);

        await TapHeaderItem(app, details, "edit_black");
        var edit = await app.WaitForPage<InstrumentEditPage>();
        // Waits until the edit model exists and its serial number has loaded.
        await app.WaitFor(() => edit.InstrumentEditVM?.SerialNumber);
        // Not awaited, because the test goes on to drive the page that this command opens.
        _ = app.OnMain(() => edit.InstrumentEditVM.OpenSerialNumberEditionCommand.ExecuteAsync(null));
        var freeField = await app.WaitForPage<FreeFieldPage>();
        await app.OnMain(() => freeField.Value = "SN-NEW-1");
        // The validate frame's tap hands the typed value back to the edit model.
        await app.TapOn(freeField, "validateFrame");
        await app.WaitFor(() => edit.InstrumentEditVM.SerialNumber == "SN-NEW-1" ? edit : null);

        _ = app.OnMain(() => edit.InstrumentEditVM.OpenUsageStatusEditionCommand.ExecuteAsync(null));
        var select = await app.WaitForPage<SelectFieldPage>();
        // The possible values load asynchronously, so the choice is made only after "Stored"
        // appears.
        await app.WaitFor(() => select.PossibleValuesVM.Items.Contains("Stored") ? select : null);
        await app.OnMain(() => select.PossibleValuesVM.Value = "Stored");
        await app.TapOn(select, "validateFrame");
        await app.WaitFor(() => edit.InstrumentEditVM.UsageStatus == "Stored" ? edit : null);

        // A manufacturer holding "&" gives its own references.
        await app.TapOn(edit, edit.InstrumentEditVM.OpenManufacturerReferenceEditionCommand);
        var references = await app.WaitForPage<SelectFieldPage>();
        // The list pattern requires exactly these two references, in this order.
        await app.WaitFor(() => references.PossibleValuesVM.Items is ["STA-MIC-1", "STA-MIC-2"] ? references : null);
        // Backing out of the page chooses nothing.
        await app.OnMain(() => references.SendBackButtonPressed());
        // The next field command waits until the edit model is no longer busy.
        await app.WaitFor(() => edit.InstrumentEditVM.IsBusy ? null : edit);

        // Back right after validate closes the comment page once, with the typed comment.
        await app.TapOn(edit, edit.InstrumentEditVM.OpenCommentEditionCommand);
        var comment = await app.WaitForPage<FreeFieldPage>();
        await app.OnMain(() => comment.Value = "Checked");
        // The validate tap is started, and the back press is sent before the tap is awaited.
        var validated = app.TapOn(comment, "validateFrame");
        await app.OnMain(() => comment.SendBackButtonPressed());
        await validated;
        await app.WaitFor(() => edit.InstrumentEditVM.Comment == "Checked" && !edit.InstrumentEditVM.IsBusy ? edit : null);
        // If back had closed a second page, the edit page would no longer be the current page.
        Assert.Same(edit, await app.OnMain(() => app.Host.CurrentPage));

        // An empty required field: the server refuses it, the page stays with the field's message.
        await app.OnMain(() => edit.InstrumentEditVM.Manager = "");
        await app.TapOn(edit, "validateUpdateFrame");
        // The refusal names the manager field by its label.
        await app.WaitFor(() => app.Snackbars.FirstOrDefault(s => s.Contains(AppResources.InstrumentsInformationsPage_Manager)));
        Assert.Same(edit, await app.OnMain(() => app.Host.CurrentPage));

        await app.OnMain(() => edit.InstrumentEditVM.Manager = "Paul Durand");
        await app.TapOn(edit, "validateUpdateFrame");
        // A valid save returns to the details page, whose model now carries the new serial number.
        await app.WaitFor(() => app.Host.CurrentPage == details && details.BindingContext is InstrumentInformationsViewModel { Instrument.SerialNumber: "SN-NEW-1" } ? details : null);
        // The list row shows the saved usage status as well.
        await app.WaitFor(() => list.InstrumentsVM.Items[0].Item.UsageStatus == "Stored" ? list : null);
    }

    [Theory]
    [InlineData("11", nameof(AppResources.InstrumentsEdit_ErrorPermissionsSingle))]
    [InlineData("13", nameof(AppResources.InstrumentsEdit_ErrorSignedSingle))]
    public async Task An_instrument_not_editable_or_signed_is_refused_with_its_message(string id, string message)
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        await app.SignIn();
        // The instrument is fetched through the service, without opening any page.
        var instrument = await app.OnMain(() => app.Services.GetRequiredService<IInstrumentsService>().GetInstrumentById(id));

        // A false result means editing is refused before any page opens.
        Assert.False(await app.OnMain(() => app.Services.GetRequiredService<InstrumentEditNavigationViewModel>().OpenInstrumentEditPageAndWait(instrument)));
        // The expected text is built from the resource, with the instrument's identification in
        // place of {0}.
        var expected = AppResources.ResourceManager.GetString(message)!.Replace("{0}", instrument.Identification);
        await app.WaitFor(() => app.Snackbars.Contains(expected) ? expected : null);
        // No page was pushed modally.
        Assert.Empty(app.Host.Window.Navigation.ModalStack);
    }

    [Fact]
    public async Task A_too_long_value_is_refused_with_the_field_and_its_length()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        await app.SignIn();
        var saved = await app.OnMain(async () =>
        {
            // The edit model is taken straight from the container and given instrument 1.
            var edit = app.Services.GetRequiredService<InstrumentEditViewModel>();
            edit.SetInstrument(await app.Services.GetRequiredService<IInstrumentsService>().GetInstrumentById("1"));
            // Sixty characters, which is past the limit of 50 that the message names.
            edit.SerialNumber = new string('9', 60);
            return await edit.UpdateInstrument();
        });

        Assert.False(saved);
        // The snackbar names both the serial number field and the limit of 50.
        await app.WaitFor(() => app.Snackbars.FirstOrDefault(s => s.Contains(AppResources.InstrumentsInformationsPage_SerialNumber) && s.Contains("50")));
    }
}

/*
 * Tests the barcode scanner flow by feeding the host camera a generated CODE_128 image.
 * BarcodeImage writes that image into the data folder, and OpenScanner taps the list's scanner
 * button. One test scans a code matching one instrument, which opens its details and sets a quoted
 * search. Another closes the scanner from its header. The last scans a code matching several
 * instruments, which turns the stored filters off until the list's filter button turns them back
 * on.
 */
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Views.Instruments;
using NorsaLix.Views.Instruments.Details;
using NorsaLix.Views.Scanner;
using StbImageWriteSharp;
using ZXing;
using ZXing.Common;

namespace NorsaLix.Tests;

public class ScannerTests
{
    private static string BarcodeImage(string folder, string value)
    {
        // ZXing renders a 400 by 120 pixel buffer with a 20 pixel margin around the code.
        var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.CODE_128, Options = new EncodingOptions { Width = 400, Height = 120, Margin = 20 } }.Write(value);
        var path = Path.Combine(folder, "barcode.png");
        // File.Create truncates, so each call overwrites the same barcode.png.
        using var file = File.Create(path);
        new ImageWriter().WritePng(pixels.Pixels, pixels.Width, pixels.Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
        return path;
    }

    private static Task OpenScanner(AppSession app, InstrumentsListPage list) => app.OnMain(() =>
    {
        ((IButtonController)Screen.Find<ImageButton>(list).Single(b => b.Source is FileImageSource { File: "qr_code_scanner_black" })).SendClicked();
        return true;
    });

    [Fact]
    public async Task A_scanned_barcode_finds_its_instrument_and_opens_its_details()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        var instrument = list.InstrumentsVM.Items[5].Item;
        // The camera returns the barcode of the sixth list item's identification.
        app.Host.Settings.CameraImageFile = BarcodeImage(app.Host.DataFolder, instrument.Identification!);

        await OpenScanner(app, list);

        var details = await app.WaitForPage<InstrumentInformationsPage>();
        await app.WaitFor(() => details.BindingContext is NorsaLix.ViewModels.Instruments.Details.InstrumentInformationsViewModel { Instrument.Id: { } id } && id == instrument.Id ? details : null);
        // The scan also sets the global search to the identification wrapped in double quotes.
        Assert.Equal($"\"{instrument.Identification}\"", list.InstrumentGlobalFilterVM.Search);
    }

    [Fact]
    public async Task Closing_the_scanner_with_its_header_button_ends_the_wait()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        var (isSuccess, _) = await app.OnMain(async () =>
        {
            // The returned task completes when the scanner closes. It is not awaited yet, so the
            // header can be pressed meanwhile.
            var waiting = app.Services.GetRequiredService<NorsaLix.ViewModels.Navigation.ScannerNavigationViewModel>().OpenScannerPageAndWait();
            // 200 ms gives the modal scanner page time to be pushed before its header is looked
            // up.
            await Task.Delay(200);
            Screen.Find<NorsaLix.Views.Custom.Header.Header>(app.Host.CurrentPage!).Single().BackCommand.Execute(null);
            // If closing never completes the wait, WaitAsync throws after ten seconds instead of
            // hanging.
            return await waiting.WaitAsync(TimeSpan.FromSeconds(10));
        });
        Assert.False(isSuccess);
        // The modal scanner page has been removed as well.
        Assert.Empty(app.Host.Window.Navigation.ModalStack);
    }

    [Fact]
    public async Task A_scan_matching_several_instruments_turns_the_filters_off_until_they_are_enabled_again()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        await app.OnMain(async () =>
        {
            var filter = new NorsaLix.Models.Instruments.Filters.InstrumentFilter { Property = NorsaLix.Models.Instruments.Filters.InstrumentFilterProperty.USAGE_STATUS, Value = "In use" };
            // The filter is stored through the view model, so the list applies it.
            await app.Services.GetRequiredService<NorsaLix.ViewModels.Instruments.Filters.InstrumentFiltersViewModel>().SetFiltersByProperty(filter.Property, [filter]);
        });
        app.Host.Settings.CameraImageFile = BarcodeImage(app.Host.DataFolder, "ACME");

        await OpenScanner(app, list);

        // ApplyFilters off and 16 rows mean the scan result ignores the stored filter; some rows
        // prove it.
        await app.WaitFor(() => !list.InstrumentsVM.ApplyFilters && list.InstrumentsVM.Items.Count == 16 ? list : null);
        Assert.Contains(list.InstrumentsVM.Items, i => i.Item.UsageStatus != "In use");
        await app.OnMain(() =>
        {
            ((IButtonController)Screen.Find<ImageButton>(list).Single(b => b.Source is FileImageSource { File: "filter_list_black" } && b.Parent is not NorsaLix.Views.Custom.BottomSheet.BottomSheet)).SendClicked();
            return true;
        });
        // Once filters are back on and the refresh has ended, fewer than 16 rows remain. Each has
        // both the scanned code and the stored usage status.
        await app.WaitFor(() => list.InstrumentsVM.ApplyFilters && !list.InstrumentsVM.IsRefreshing && list.InstrumentsVM.Items.Count < 16 ? list : null);
        Assert.All(list.InstrumentsVM.Items, i => Assert.Equal(("ACME", "In use"), (i.Item.Code, i.Item.UsageStatus)));
    }
}

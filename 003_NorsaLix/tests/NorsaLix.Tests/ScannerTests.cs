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
        var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.CODE_128, Options = new EncodingOptions { Width = 400, Height = 120, Margin = 20 } }.Write(value);
        var path = Path.Combine(folder, "barcode.png");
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
        app.Host.Settings.CameraImageFile = BarcodeImage(app.Host.DataFolder, instrument.Identification!);

        await OpenScanner(app, list);

        var details = await app.WaitForPage<InstrumentInformationsPage>();
        await app.WaitFor(() => details.BindingContext is NorsaLix.ViewModels.Instruments.Details.InstrumentInformationsViewModel { Instrument.Id: { } id } && id == instrument.Id ? details : null);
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
            var waiting = app.Services.GetRequiredService<NorsaLix.ViewModels.Navigation.ScannerNavigationViewModel>().OpenScannerPageAndWait();
            await Task.Delay(200);
            Screen.Find<NorsaLix.Views.Custom.Header.Header>(app.Host.CurrentPage!).Single().BackCommand.Execute(null);
            return await waiting.WaitAsync(TimeSpan.FromSeconds(10));
        });
        Assert.False(isSuccess);
        Assert.Empty(app.Host.Window.Navigation.ModalStack);
    }
}

/*
 * Drives one instrument's documents tab in the signed-in app and also calls the document services
 * directly. The first test starts a fresh API server and app session and opens the details of the
 * first instrument. It then shows tab 3 and waits for the seeded photo's thumbnail before acting.
 * Each later step waits on a row or a page, except the final deletion, which must wait out the
 * undo snackbar. The second test sends the same seed bytes under several content types through the
 * creation service, then reads the instrument's documents back to see which were stored.
 */
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Services.Instruments.Documents;
using NorsaLix.Resources.Strings;
using NorsaLix.Views.Instruments.Details;
using NorsaLix.Views.Instruments.Details.Edit;

namespace NorsaLix.Tests;

public class DocumentsTests
{
    /// <summary>
    /// Finds the on-screen row whose bound document has the given title. The test awaits it after
    /// each change to confirm that the row is there.
    /// </summary>
    private static Task<View> Row(AppSession app, DocumentsListPage page, string title) =>
        app.Row(page, page.DocumentsVM.Items, d => d.Title == title);

    [Fact]
    public async Task Documents_are_listed_added_renamed_deleted_with_undo_and_downloaded()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        var list = await app.SignIn();
        await DetailsTests.OpenDetails(app, list, 0);
        var page = await app.ShowTab<DocumentsListPage>(3);
        // The item can carry HasThumbnail before Thumbnail is filled, so both are checked. This
        // means the first load has finished before the header is tapped.
        await app.WaitFor(() => page.DocumentsVM.Items.FirstOrDefault(d => d.Title == "Photo 1" && d.HasThumbnail && d.Thumbnail is not null));

        // A refused camera shows its error and leaves adding possible.
        app.Host.Settings.CameraPermissionDenied = true;
        await DetailsTests.TapHeaderItem(app, page, "add_a_photo_black");
        await app.WaitFor(() => app.Snackbars.FirstOrDefault(s => s == AppResources.Errors_Other));
        // The flag is reset before the next tap; left on, the camera would be refused again.
        app.Host.Settings.CameraPermissionDenied = false;

        // A photo from the camera, titled on the free field page.
        var photo = Path.Combine(app.Host.DataFolder, "camera.png");
        // The file is copied into the app's data folder and set as the host's camera result, so
        // the next camera tap returns this picture.
        File.Copy(Path.Combine(ApiServer.Folder, "seed-files", "photo.png"), photo);
        app.Host.Settings.PhotoFile = photo;
        await DetailsTests.TapHeaderItem(app, page, "add_a_photo_black");
        var title = await app.WaitForPage<FreeFieldPage>();
        // Only the prefix taken from the resource is asserted on the prefilled title.
        Assert.StartsWith(AppResources.InstrumentsDocumentPage_DefaultFileName, title.Value);
        // The field is set directly on the main thread, then the frame named validateFrame submits
        // it.
        await app.OnMain(() => title.Value = "Gauge photo");
        await app.TapOn(title, "validateFrame");
        await Row(app, page, "Gauge photo");

        // Renaming goes through the row's action sheet and reuses the same free field page.
        await app.ChooseInSheet(await Row(app, page, "Gauge photo"), AppResources.InstrumentsDocumentPage_Rename);
        title = await app.WaitForPage<FreeFieldPage>();
        await app.OnMain(() => title.Value = "Gauge front");
        await app.TapOn(title, "validateFrame");
        await Row(app, page, "Gauge front");

        // Downloaded twice: the second copy gets _1.
        await app.ChooseInSheet(await Row(app, page, "Photo 1"), AppResources.InstrumentsDocumentPage_Download);
        await app.ChooseInSheet(await Row(app, page, "Photo 1"), AppResources.InstrumentsDocumentPage_Download);
        // Downloads complete asynchronously, so the names are read only after the host launcher
        // has recorded two opened files.
        await app.WaitFor(() => app.Host.Launcher.Opened.Count == 2 ? app : null);
        // Both copies of photo-1.png go to the same folder. The second gets _1 before the
        // extension, giving photo-1_1.png.
        Assert.Equal(["photo-1.png", "photo-1_1.png"], app.Host.Launcher.Opened.Select(Path.GetFileName));

        // Shown is a static event, so undo ends up holding whichever snackbar appeared last. It is
        // attached just before the delete so that this is the delete's snackbar.
        CommunityToolkit.Maui.Alerts.Snackbar? undo = null;
        CommunityToolkit.Maui.Alerts.Snackbar.Shown += (s, _) => undo = (CommunityToolkit.Maui.Alerts.Snackbar)s!;
        await app.ChooseInSheet(await Row(app, page, "Gauge front"), AppResources.InstrumentsDocumentPage_Delete);
        // The item leaves the list at once, while the undo snackbar is still showing.
        Assert.False(await app.OnMain(() => page.DocumentsVM.Items.Any(d => d.Title == "Gauge front")));
        await app.WaitFor(() => undo);
        // Calling Action runs the snackbar's undo callback as its button would.
        await app.OnMain(() => { undo!.Action!(); return true; });
        await Row(app, page, "Gauge front");
        await app.ChooseInSheet(await Row(app, page, "Gauge front"), AppResources.InstrumentsDocumentPage_Delete);
        // This second delete is not undone. Six seconds lets its snackbar expire so the deletion
        // reaches the server, and the refresh then reads the server's list, where only the seeded
        // photo is left.
        await Task.Delay(TimeSpan.FromSeconds(6));
        await app.OnMain(() => page.DocumentsVM.Refresh());
        Assert.Equal(["Photo 1"], await app.OnMain(() => page.DocumentsVM.Items.Select(d => d.Title).ToList()));
    }

    [Fact]
    public async Task Only_jpeg_and_png_pictures_are_sent()
    {
        await ApiServer.StartFresh();
        var app = await AppSession.Start();
        await app.SignIn();
        var bytes = File.ReadAllBytes(Path.Combine(ApiServer.Folder, "seed-files", "photo.png"));
        // The content type doubles as the title, so the stored titles show which requests got
        // through. Each call wraps the bytes in a new MemoryStream.
        Task Send(string contentType) => app.OnMain(() => app.Services.GetRequiredService<IDocumentsManagementService>().CreateDocument(new DocumentCreateData
        {
            InstrumentId = "20", Title = contentType, FileName = "picture", ContentType = contentType, Content = new MemoryStream(bytes),
        }));

        // GIF is refused with NotSupportedException. The upper-case JPEG type is accepted, so the
        // check ignores case.
        await Assert.ThrowsAsync<NotSupportedException>(() => Send("image/gif"));
        await Send("IMAGE/JPEG");
        await Send("image/png");

        var documents = await app.OnMain(() => app.Services.GetRequiredService<IDocumentsService>().GetDocumentsByInstrumentId("20", 1, 20));
        // Only the two accepted uploads come back, in this order.
        Assert.Equal(["IMAGE/JPEG", "image/png"], documents.Select(d => d.Title));
    }
}

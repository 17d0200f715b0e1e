/*
 * Lists an instrument's documents and lets the user create, rename, download and delete them
 * through injected view models, refreshing the list after create, rename or a cancelled deletion.
 * Deletion is deferred. The row is removed locally at once, a snackbar offers Cancel for five
 * seconds, and a one-shot timer then sends the real delete. The shared _timer field marks a
 * pending deletion, and CancelDeletion disposes it to stop the call. Downloads first ask for
 * storage permission, then fetch the file and open it.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using NorsaLix.Helpers;
using NorsaLix.Resources.Strings;
using NorsaLix.ViewModels.Instruments.Details;
using NorsaLix.ViewModels.Instruments.Details.Documents;
using NorsaLix.Views.Custom.BottomSheet;
using NorsaLix.Views.Custom.Header;

namespace NorsaLix.Views.Instruments.Details;

public partial class DocumentsListPage : ContentPage
{
	private readonly DocumentsManagementViewModel _documentsManagementVM;
	private readonly DocumentsDownloadViewModel _documentsDownloadVM;
	/// <summary>
	/// Non-null while a deletion is waiting or running, which refuses a second deletion; null when
	/// none is pending.
	/// </summary>
	private System.Threading.Timer? _timer = null!;

	public InstrumentInformationsViewModel InformationsVM { get; set; }
	public InstrumentDocumentsViewModel DocumentsVM { get; set; }

	public DocumentsListPage(InstrumentInformationsViewModel informationsVM, InstrumentDocumentsViewModel documentsVM, DocumentsManagementViewModel documentsManagementVM, DocumentsDownloadViewModel documentsDownloadVM)
	{
        InformationsVM = informationsVM;
        DocumentsVM = documentsVM;
        _documentsManagementVM = documentsManagementVM;
        _documentsDownloadVM = documentsDownloadVM;
        InitializeComponent();
        // The page is its own binding context, so XAML binds through InformationsVM and
        // DocumentsVM.
        BindingContext = this;

        InitCollection();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so thumbnails are reloaded when returning to the page.
        DocumentsVM.RefreshThumbnails();
    }

    protected override bool OnBackButtonPressed()
    {
        InformationsVM.NavigateBack();
        // Returning true consumes the back press, so navigation goes only through NavigateBack
        // instead of the default pop.
        return true;
    }

    private void InitCollection()
    {
        // Scroll to top when list is refreshed
        DocumentsVM.FirstBatchItemLoaded += () =>
        {
            // Index 0 with group index -1 targets the first item of an ungrouped list.
            documentsCollectionView.ScrollTo(0, -1, animate: true);
        };
        // The view model loads the first page itself; asking for the next one now would run
        // beside that load and could lose or repeat a page.
    }

    private async void DocumentCreateTapped(object sender, HeaderItemTappedEventArgs __)
    {
        // A false result leaves the page unchanged, with no snackbar and no refresh.
        if (!await _documentsManagementVM.CreateDocument(InformationsVM.Instrument))
            return;

        SnackbarHelper.DisplayInfo(AppResources.InstrumentsDocumentPage_CreatedDocument);
        await DocumentsVM.Refresh();
    }

    private async void DocumentRenameTapped(object sender, BottomSheetItemTappedEventArgs __)
    {
        // The tapped bottom sheet item carries the document row as its BindingContext.
        var vm = (sender as BottomSheetItem)!.BindingContext as DocumentViewModel;
        if (!await _documentsManagementVM.UpdateDocumentTitle(InformationsVM.Instrument, vm!.DocumentId, vm!.Title))
            return;

        SnackbarHelper.DisplayInfo(AppResources.InstrumentsDocumentPage_UpdatedDocument);
        await DocumentsVM.Refresh();
    }

    private void DocumentDeleteTapped(object sender, BottomSheetItemTappedEventArgs __)
    {
        // Si l'utilisateur n'a pas les droits de modification, on sort
        if (!_documentsManagementVM.CanEditDocuments(InformationsVM.Instrument))
            return;

        // Si déjà une suppression en cours, on sort (normalement impossible)
        if (_timer is not null)
            return;

        // get document id to delete
        var documentVM = (sender as BottomSheetItem)!.BindingContext as DocumentViewModel;

        // Display snackbar with timeout
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // The five-second duration matches the timer delay below, so Cancel is offered for the
            // same window in which the delete can still be stopped.
            var snackbar = Snackbar.Make(
                message: AppResources.InstrumentsDocumentPage_DeletedDocument,
                action: CancelDeletion,
                visualOptions: new SnackbarOptions
                {
                    BackgroundColor = Colors.Black,
                    TextColor = Colors.White,
                    ActionButtonTextColor = Colors.White
                },
                actionButtonText: AppResources.InstrumentsDocumentPage_Cancel,
                duration: TimeSpan.FromSeconds(5),
                anchor: Shell.Current);
            snackbar.Show();
        });

        // Remove item locally
        DocumentsVM.RemoveDocumentLocally(documentVM!.DocumentId);
        // Due after five seconds with an infinite period, so the callback fires once on a thread
        // pool thread.
        _timer = new System.Threading.Timer(async _ => await DeleteDocument(documentVM.DocumentId),
            null, TimeSpan.FromSeconds(5), System.Threading.Timeout.InfiniteTimeSpan);
    }

    private async Task DeleteDocument(string documentId)
    {
        // A cancelled deletion has already nulled the field, so the server call is skipped.
        if (_timer is null)
            return;

        await _documentsManagementVM.DeleteDocument(InformationsVM.Instrument, documentId);
        // Cleared only after the server call finishes, so another delete tap is refused until
        // then.
        _timer = null;
    }

    private void CancelDeletion()
    {
        if (_timer is null)
            return;

        // Disposing stops a callback that has not fired yet; nulling the field also makes an
        // already started DeleteDocument return early.
        _timer!.Dispose();
        _timer = null;

        SnackbarHelper.DisplayInfo(AppResources.InstrumentsDocumentPage_CancelledDeletion);
        // Refresh reloads the list so the locally removed row reappears; it is started but not
        // awaited.
        DocumentsVM.Refresh().ConfigureAwait(false);
    }

    private async void DocumentDownloadItemTapped(object sender, EventArgs __)
    {
        var vm = (sender as BindableObject)!.BindingContext as DocumentViewModel;
        await DownloadDocument(vm!);
    }

    private async void DocumentDownloadTapped(object sender, BottomSheetItemTappedEventArgs __)
    {
        // Same as the item handler above, only for the bottom sheet's event args type.
        var vm = (sender as BindableObject)!.BindingContext as DocumentViewModel;
        await DownloadDocument(vm!);
    }

    private async Task DownloadDocument(DocumentViewModel documentVM)
    {
        try
        {
            // Request permission
            var status = await DevicePermissionsHelper.RequestFileManagerPermissions();

            // When permission is refused, an error snackbar stays on screen and nothing is
            // downloaded.
            if (!status)
            {
                // Document can't be downloaded : no permission
                SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsDocumentPage_CannotManageStorage);
                return;
            }

            // Download
            SnackbarHelper.DisplayInfoInfinite(AppResources.Document_Downloading);
            var localPath = await _documentsDownloadVM.DownloadDocument(documentVM.DocumentId, documentVM.FileName);
            // The "{0}" placeholder is filled by plain text replacement with the file name.
            SnackbarHelper.DisplayInfo(AppResources.Document_DownloadSuccess.Replace("{0}", documentVM.FileName));

            // Open document
            await DocumentsHelper.OpenFileAsync(localPath);
        }
        catch (Exception)
        {
            // Any exception from permission, download or opening ends here; the exception itself
            // is discarded and only a persistent error is shown.
            SnackbarHelper.DisplayErrorInfinite(AppResources.Document_DownloadFailed);
        }
    }
}

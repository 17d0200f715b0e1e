using NorsaLix.Helpers;
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Resources.Strings;
using NorsaLix.ViewModels.Instruments.Details;
using NorsaLix.ViewModels.Instruments.Details.Documents;
using NorsaLix.ViewModels.Instruments.Details.Interventions;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.Views.Custom.BottomSheet;
using NorsaLix.Views.Custom.Header;
using System;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

namespace NorsaLix.Views.Instruments.Details;

/// <summary>
///     The view to display instrument's interventions from API.
/// </summary>
public partial class InterventionsListPage
{
    #region Private attributes

    /// <summary>
    ///     ViewModel that holds all actions regarding instrument interventions related navigation.
    /// </summary>
    private readonly InstrumentInterventionsNavigationViewModel
        _interventionsNavigationVM;

    /// <summary>
    ///     ViewModel that holds all actions regarding interventions management.
    /// </summary>
    private readonly InstrumentInterventionManagementViewModel
        _interventionsManagementVM;

    /// <summary>
    ///     ViewModel that holds all actions regarding deletion of an instrument's intervention.
    /// </summary>
    private readonly InstrumentInterventionDeleteViewModel
        _interventionDeleteVM;

    /// <summary>
    ///     Delete timer that occurs when an intervention is marked as deleted.
    /// </summary>
    /// <remarks>
    ///     This will take time for the actual delete to occur within the app (with the rest API).<br />
    ///     Once the time has  come, the intervention will be deleted.<br />
    ///     This number can be adapted (currently 5 seconds).
    /// </remarks>
    private System.Threading.Timer _timer;

    /// <summary>
    ///     ViewModel that holds all actions regarding instrument documents related actions.
    /// </summary>
    private readonly DocumentsDownloadViewModel
        _documentsDownloadVM;

    #endregion

    #region Properties

    /// <summary>
    /// View Model that holds all actions regarding actual instrument's informations overview.
    /// </summary>
    public InstrumentInformationsViewModel InformationsVM { get; set; }

    /// <summary>
    /// View Model that holds all communications from mobile app with Optimum API for managing interventions.
    /// </summary>
    public InstrumentInterventionsViewModel InterventionsVM
    { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor of the view to display instrument's interventions from API.
    /// </summary>
    /// <param name="instrumentVM">View Model that holds all actions regarding actual instrument's informations overview.</param>
    /// <param name="interventionsVM">View Model that holds all communications from mobile app with Optimum API for managing interventions.</param>
    /// <param name="interventionsNavigationVM">ViewModel that holds all actions regarding instrument interventions related navigation.</param>
    /// <param name="interventionDeleteVM">ViewModel that holds all actions regarding deletion of an instrument's intervention.</param>
    /// <param name="interventionsManagementVM">ViewModel that holds all actions regarding interventions management.</param>
    /// <param name="documentsDownloadVM">ViewModel that holds all actions regarding instrument documents related actions.</param>
    public
        InterventionsListPage(InstrumentInformationsViewModel instrumentVM,
            InstrumentInterventionsViewModel interventionsVM,
            InstrumentInterventionsNavigationViewModel interventionsNavigationVM,
            InstrumentInterventionDeleteViewModel interventionDeleteVM,
            InstrumentInterventionManagementViewModel interventionsManagementVM,
            DocumentsDownloadViewModel documentsDownloadVM)
    {
        InformationsVM = instrumentVM;
        InterventionsVM = interventionsVM;
        _interventionsNavigationVM =
            interventionsNavigationVM;
        _interventionDeleteVM = interventionDeleteVM;
        _interventionsManagementVM =
            interventionsManagementVM;
        _documentsDownloadVM = documentsDownloadVM;
        InitializeComponent();
        // The page is its own binding context, so the XAML binds through InformationsVM and
        // InterventionsVM.
        BindingContext = this;

        InitCollection();
        InitRefresh();
    }

    #endregion

    /// <inheritdoc />
    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the hardware back press, so navigation goes only through the
        // informations view model.
        InformationsVM.NavigateBack();
        return true;
    }

    #region Private methods

    /// <summary>
    ///     Scrolls back to the top once the first batch of interventions is loaded; the view model loads the batches.
    /// </summary>
    private void
        InitCollection()
    {
        // Each time a first batch arrives (initial load or refresh), the list jumps back to the
        // top so the new page is not shown at an old scroll offset.
        InterventionsVM.FirstBatchItemLoaded +=
            () =>
                interventionsCollectionView.ScrollTo(0);
        // The view model loads the first page itself; later pages come from the collection's
        // remaining-items threshold.
    }

    /// <summary>
    ///     Initiates a custom event raised on instruments refresh.
    /// </summary>
    private void
        InitRefresh()
    {
        // After an intervention is created, edited or deleted through the management view model,
        // the list is reloaded from the API.
        _interventionsManagementVM.InterventionsListChanged +=
            async () =>
                await InterventionsVM.Refresh();
    }

    /// <summary>
    ///     Event occurring when user pressed on the comment label.
    /// </summary>
    /// <remarks>
    ///     If the label is truncated, it will be wrapped, otherwise it will be truncated.
    /// </remarks>
    /// <param name="sender"></param>
    /// <param name="__"></param>
    private void
        OpenComment_Tapped(object sender, TappedEventArgs __)
    {
        (sender as
                Label).LineBreakMode =
            (sender as
                    Label).LineBreakMode == LineBreakMode.TailTruncation
                ? LineBreakMode.WordWrap
                : LineBreakMode.TailTruncation;
    }

    #endregion

    #region Events

    /// <summary>
    ///     Event occurring when user pressed on the add intervention button.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void InterventionOpenCreation_Tapped(
        object sender,
        HeaderItemTappedEventArgs e)
    {
        await _interventionsNavigationVM.OpenInterventionCreationPageFromInstrumentAndWait(InformationsVM
            .Instrument);
    }

    /// <summary>
    ///     Event occurring when user tapped on the edit button of an intervention.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async
        void InterventionUpdate_Tapped(object sender,
            BottomSheetItemTappedEventArgs e)
    {
        // The bottom sheet item inherits the row's Intervention as binding context; the
        // null-forgiving cast assumes every item comes from this template.
        var intervention =
            ((sender as BottomSheetItem)?.BindingContext as
                Intervention)!;
        await _interventionsNavigationVM
            .OpenInterventionUpdatePageAndWait(InformationsVM.Instrument,
                intervention);
    }

    /// <summary>
    ///     Event occurring when user tapped on the delete button of an intervention.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void
        InterventionDelete_Tapped(object sender,
            BottomSheetItemTappedEventArgs e)
    {
        // Only one deletion can be pending at a time: while a timer exists, further delete taps
        // are ignored rather than queued, so the intervention already hidden stays the only one
        // awaiting the API call.
        if (_timer != null)
        {
            return;
        }

        var intervention =
            ((sender as BottomSheetItem)?.BindingContext as
                Intervention)!;

        // The snackbar is built on the main thread because this handler may be raised from a
        // non-UI context; the local removal and timer start do not wait for it.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            ISnackbar? snackBar = Snackbar.Make(message: AppResources.InstrumentsInterventionPage_DeletedIntervention, action: CancelDeletion, actionButtonText: AppResources.InstrumentsInterventionPage_Cancel, duration: TimeSpan.FromSeconds(5), visualOptions: new SnackbarOptions()
            {
                BackgroundColor = Colors.Black,
                TextColor = Colors.White,
                ActionButtonTextColor = Colors.White
            }, anchor: Shell.Current);

            snackBar.Show();
        });

        // Removal is local only, so the item disappears at once while the server still holds it
        // until the timer fires.
        InterventionsVM.RemoveInterventionLocally(intervention.Id);
        // One-shot timer: the item is already removed from the list, and the API delete runs five
        // seconds later, matching the snackbar duration so the Cancel button stays usable for the
        // whole undo window. Infinite period means it never fires twice.
        _timer = new System.Threading.Timer(
            async _ => { await DeleteIntervention(intervention); },
            null, TimeSpan.FromSeconds(5),
            System.Threading.Timeout
                .InfiniteTimeSpan);
    }

    /// <summary>
    ///     Method to call instrument's intervention delete from the API.
    /// </summary>
    /// <param name="intervention"><see cref="Intervention"/> to delete.</param>
    /// <returns></returns>
    private async System.Threading.Tasks.Task DeleteIntervention(Intervention intervention)
    {
        // A null timer here means the deletion was cancelled in the meantime, so the API call is
        // skipped.
        if (_timer == null)
        {
            return;
        }

        await _interventionDeleteVM.DeleteIntervention(intervention, InformationsVM.InstrumentId);
        // Cleared only after the API call completes, so new delete taps keep being ignored until
        // the previous deletion has finished on the server.
        _timer = null;
    }

    /// <summary>
    ///     Action to call once user tapped on the "Cancel" button of current <see cref="Intervention"/>'s deletion state.
    /// </summary>
    private void CancelDeletion()
    {
        if (_timer == null)
        {
            return;
        }

        // Disposing stops the pending callback; clearing the field also lets the next delete tap
        // start a new timer.
        _timer.Dispose();
        _timer = null;
        SnackbarHelper.DisplayInfo(AppResources
            .InstrumentsInterventionPage_CancelledDeletion, null);
        // Refreshing from the API brings back the intervention that was removed locally, since it
        // was never deleted on the server. The task is not awaited, so the snackbar returns
        // immediately.
        _ = InterventionsVM.Refresh().ConfigureAwait(false);
    }

    /// <summary>
    ///     Event occurring when user tapped on the "Document" tile to download a document.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void
        DocumentDownload_Tapped(object sender,
            TappedEventArgs e)
    {
        BindableObject? tile =
            sender as
                BindableObject;
        var document =
            tile?.BindingContext as
                Document;

        try
        {
            // Storage permission is checked before every download; if it is refused, an error
            // stays on screen and nothing is downloaded.
            if (!await DevicePermissionsHelper
                    .RequestFileManagerPermissions())
            {
                SnackbarHelper.DisplayErrorInfinite(
                    AppResources
                        .InstrumentsDocumentPage_CannotManageStorage,
                    null);
                return;
            }

            // This message stays until replaced by the success or failure snackbar.
            SnackbarHelper.DisplayInfoInfinite(AppResources
                .Document_Downloading, null);
            // A null document, from a tile without a Document context, throws here and ends up in
            // the generic failure message.
            var fullPath =
                await _documentsDownloadVM.DownloadDocument(
                    document.Id, document.FileName);
            // The file name is substituted into the localised text's "{0}" placeholder by plain
            // replacement rather than string.Format.
            SnackbarHelper.DisplayInfo(
                AppResources
                    .Document_DownloadSuccess
                    .Replace("{0}",
                        document.FileName), null);

            //Open file after no error occurring
            await DocumentsHelper.OpenFileAsync(fullPath);
        }
        catch (Exception)
        {
            // Any failure during download or opening shows the same persistent error; the
            // exception itself is not surfaced.
            SnackbarHelper.DisplayErrorInfinite(AppResources.Document_DownloadFailed, null);
        }
    }

    #endregion
}

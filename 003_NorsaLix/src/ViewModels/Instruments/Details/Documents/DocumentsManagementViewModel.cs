/*
 * Carries out the user's document edits for an instrument: adding a photo taken with the camera,
 * renaming a document and deleting one. Each action first checks that the instrument allows
 * editing. It then uses the IsBusy flag so that only one action runs at a time, and every path
 * that sets the flag clears it before returning. Service calls go through ExecuteAsync. Each
 * action returns a boolean for success, which is also false when the user cancels.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Resources.Strings;
using NorsaLix.Services.Instruments.Documents;
using NorsaLix.Views.Instruments.Details.Edit;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details.Documents
{
    /// <summary>
    /// View model to manage documents
    /// </summary>
    public partial class DocumentsManagementViewModel : BaseViewModel
    {
        #region --- ATTRIBUTES ---

        /// <summary>
        /// Set at the start of each action and cleared on every exit. While it is true, any further
        /// request returns false at once.
        /// </summary>
        [ObservableProperty]
        public bool isBusy;

        private readonly IDocumentsManagementService _managementService;

        #endregion --- ATTRIBUTES ---

        #region --- CONSTRUCTORS ---

        /// <summary>
        /// DocumentsManagementViewModel constructor
        /// </summary>
        /// <param name="managementService"></param>
        public DocumentsManagementViewModel(IDocumentsManagementService managementService)
        {
            _managementService = managementService;
        }

        #endregion --- CONSTRUCTORS ---

        #region --- PUBLIC METHODS ---

        /// <summary>
        /// Check if user can edit current documents
        /// </summary>
        /// <param name="instrument"></param>
        /// <returns></returns>
        public bool CanEditDocuments(Instrument instrument)
        {
            // Both checks must pass, the instrument's permissions first and then CheckSigned.
            if (!PermissionsHelper.CheckPermissions(instrument))
            {
                return false;
            }
            if (!PermissionsHelper.CheckSigned(instrument))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create a document
        /// </summary>
        /// <param name="instrument"></param>
        /// <returns></returns>
        public async Task<bool> CreateDocument(Instrument instrument)
        {
            if (!CanEditDocuments(instrument))
            {
                return false;
            }
            // The permission check comes before the busy check, so a refused instrument returns
            // false without touching the flag.
            if (IsBusy)
            {
                return false;
            }
            IsBusy = true;
            // A capture that fails (camera permission refused, no camera) shows its error and gives
            // no photo.
            var capture = await ExecuteAsync(() => Microsoft.Maui.Media.MediaPicker.Default.CapturePhotoAsync());
            var photo = capture.Result;
            // Null means the user closed the camera without taking a picture, or the capture failed.
            if (photo == null)
            {
                IsBusy = false;
                return false;
            }
            // wait to be sure that the file is written in the file system
            await Task.Delay(500);

            // The suggested name joins the default name, the local time in yyyyMMdd-HHmmss form
            // and the last extension the helper lists for the photo's content type.
            string extension = MimeTypes.GetMimeTypeExtensions(photo.ContentType).Last();
            string fileName = $"{AppResources.InstrumentsDocumentPage_DefaultFileName} {DateTime.Now.ToString("yyyyMMdd-HHmmss")}.{extension}";
            // The dialog opens filled with the generated file name. The text the user confirms
            // becomes the title, while fileName stays as generated. Cancelling ends the action
            // with false.
            var result = await FreeFieldPage.OpenAsModal(AppResources.InstrumentsDocumentPage_Edit_Title, fileName, true);
            if (!result.result)
            {
                IsBusy = false;
                return false;
            }
            string title = result.content;

            var sourceStream = await photo.OpenReadAsync();
            // The using block disposes the photo stream after the upload finishes, whether it
            // succeeds or not.
            using (sourceStream)
            {
                string contentType = photo.ContentType;
                // The sending message stays on screen with no timeout and is dismissed below once
                // the upload succeeds.
                CommunityToolkit.Maui.Core.ISnackbar sendingSnackbar = SnackbarHelper.DisplayInfoInfinite(AppResources.InstrumentsDocumentPage_Sending);
                ExecutionResult updateResult = await ExecuteAsync(() =>
                {
                    return _managementService.CreateDocument(new DocumentCreateData()
                    {
                        InstrumentId = instrument.Id,
                        Content = sourceStream,
                        ContentType = contentType,
                        Title = title,
                        FileName = fileName
                    });
                });
                if (updateResult.IsSuccess)
                {
                    await sendingSnackbar.Dismiss();
                }
                IsBusy = false;
                return updateResult.IsSuccess;
            }
        }

        /// <summary>
        /// Update document title
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="documentId"></param>
        /// <param name="currentTitle"></param>
        /// <returns></returns>
        public async Task<bool> UpdateDocumentTitle(Instrument instrument, string documentId, string currentTitle)
        {
            if (!CanEditDocuments(instrument))
            {
                return false;
            }
            if (IsBusy)
            {
                return false;
            }
            IsBusy = true;
            // The dialog shows the current title for editing; only a confirmed value is sent,
            // together with the document id.
            var result = await FreeFieldPage.OpenAsModal(AppResources.InstrumentsDocumentPage_Edit_Title, currentTitle, true);
            if (!result.result)
            {
                IsBusy = false;
                return false;
            }
            string title = result.content;
            ExecutionResult updateResult = await ExecuteAsync(() =>
            {
                return _managementService.UpdateDocument(new DocumentUpdateData()
                {
                    Id = documentId,
                    Title = title
                });
            });
            IsBusy = false;
            return updateResult.IsSuccess;
        }

        /// <summary>
        /// Delete document
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public async Task<bool> DeleteDocument(Instrument instrument, string documentId)
        {
            if (!CanEditDocuments(instrument))
            {
                return false;
            }
            if (IsBusy)
            {
                return false;
            }
            IsBusy = true;
            // The document is deleted as soon as the checks pass; this method asks for no
            // confirmation.
            ExecutionResult deletedResult = await ExecuteAsync(() =>
            {
                return _managementService.DeleteDocument(documentId);
            });
            IsBusy = false;
            return deletedResult.IsSuccess;
        }

        #endregion --- PUBLIC METHODS ---
    }
}

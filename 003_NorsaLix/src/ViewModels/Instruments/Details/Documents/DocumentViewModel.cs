/*
 * Wraps one document model for display by copying its id, title, file name and thumbnail flag into
 * bindable properties. It also loads the thumbnail image from the documents service. The
 * constructor starts that load without waiting for it, and RefreshThumbnail can be called again
 * later to reload the image.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Services.Instruments.Documents;
using System;
using System.IO;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details.Documents
{
    /// <summary>
    /// View model for a document
    /// </summary>
    public partial class DocumentViewModel : BaseViewModel
    {
        #region --- ATTRIBUTES ---

        [ObservableProperty]
        private ImageSource thumbnail;

        [ObservableProperty]
        private bool hasThumbnail;

        [ObservableProperty]
        private string title;

        [ObservableProperty]
        private string fileName;

        [ObservableProperty]
        private string documentId;

        /// <summary>
        /// Kept so that RefreshThumbnail reads the model's thumbnail flag and id rather than the
        /// bindable copies.
        /// </summary>
        private Document document;

        private readonly IDocumentsService _documentsService;

        #endregion --- ATTRIBUTES ---

        #region --- CONSTRUCTORS ---

        /// <summary>
        /// DocumentViewModel constructor
        /// </summary>
        /// <param name="document"></param>
        /// <param name="documentsService"></param>
        public DocumentViewModel(Document document, IDocumentsService documentsService)
        {
            _documentsService = documentsService;
            // Runs synchronously up to its first await, so the bindable properties are set before
            // the constructor returns and the thumbnail arrives later.
            SetDocument(document);
        }

        #endregion --- CONSTRUCTORS ---

        #region --- PRIVATE METHODS ---

        /// <summary>
        /// Init document
        /// </summary>
        /// <param name="document"></param>
        private async void SetDocument(Document document)
        {
            this.document = document;
            this.DocumentId = document.Id;
            Title = document.Title;
            HasThumbnail = document.HasThumbnail;
            FileName = document.FileName;
            // Nothing awaits this method, so a failed fetch is handled here rather than thrown.
            await ExecuteAsync(RefreshThumbnail);
        }

        #endregion --- PRIVATE METHODS ---

        #region --- PUBLIC METHODS ---

        /// <summary>
        /// Refresh thumbnail image for document
        /// </summary>
        /// <returns></returns>
        public async Task RefreshThumbnail()
        {
            // Uses the model's flag. When it is false, no request is made and Thumbnail keeps
            // whatever value it already has.
            if (!document.HasThumbnail)
            { 
                return;
            }
            byte[] thumbnailBytes = await _documentsService.GetDocumentThumbnail(document.Id);
            // The factory builds a new MemoryStream over the same captured bytes each time the
            // image source is read, so the image can be loaded more than once.
            this.Thumbnail = ImageSource.FromStream(() => new MemoryStream(thumbnailBytes));
        }

        #endregion --- PUBLIC METHODS ---
    }
}

/*
 * Loads, page by page, the documents of the instrument named in the shared navigation parameters
 * and wraps each one in a document view model. It loads once on creation and again whenever the
 * parameters report a new instrument id. Callers can drop a document from the list after deleting
 * it, and can ask every listed document to reload its thumbnail.
 */
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Models.Navigation;
using NorsaLix.Services.Instruments.Documents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details.Documents
{
    /// <summary>
    /// View model to manage instrument's documents
    /// </summary>
    public class InstrumentDocumentsViewModel : CollectionLoaderViewModel<DocumentViewModel>
    {
        #region --- ATTRIBUTES ---

        private readonly IDocumentsService _documentsService;

        private readonly InstrumentNavigationParameters _parameters;

        #endregion --- ATTRIBUTES ---

        #region --- CONSTRUCTORS ---

        /// <summary>
        /// InstrumentDocumentsViewModel constructor
        /// </summary>
        /// <param name="documentsService"></param>
        /// <param name="parameters"></param>
        public InstrumentDocumentsViewModel(IDocumentsService documentsService, InstrumentNavigationParameters parameters)
        {
            _documentsService = documentsService;
            _parameters = parameters;
            RefreshItems();
            // Subscribing after the first load makes later instrument changes reload the list.
            // RefreshItems is async void so that it fits the parameterless event.
            _parameters.InstrumentIdChanged += RefreshItems;
        }

        #endregion --- CONSTRUCTORS ---

        #region --- PRIVATE METHODS ---

        /// <summary>
        /// Refresh items
        /// </summary>
        private async void RefreshItems()
        {
            await Refresh();
        }

        /// <summary>
        /// Get View Models corresponding to number of instrument documents
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        protected override async Task<IEnumerable<DocumentViewModel>> GetItems(int pageNumber, int pageSize)
        {
            // When no instrument is selected, an empty page is returned without calling the
            // service.
            if (string.IsNullOrWhiteSpace(_parameters.InstrumentId))
            {
                return new List<DocumentViewModel>();
            }
            var items = await _documentsService.GetDocumentsByInstrumentId(this._parameters.InstrumentId, pageNumber, pageSize);
            // Select is deferred, so each DocumentViewModel, and the thumbnail fetch its
            // constructor starts, is created only when the result is enumerated.
            return items.Select(d => new DocumentViewModel(d, _documentsService));
        }

        #endregion --- PRIVATE METHODS ---

        #region --- PUBLIC METHODS ---

        /// <summary>
        /// Manually remove a document
        /// </summary>
        /// <param name="documentId"></param>
        public void RemoveDocumentLocally(string documentId)
        {
            // Changes only the local list; no service call is made here.
            DocumentViewModel toRemove = this.Items.FirstOrDefault(d => d.DocumentId == documentId);
            this.Items.Remove(toRemove);
        }

        /// <summary>
        /// Refresh documents thumbnails
        /// </summary>
        /// <returns></returns>
        public async Task RefreshThumbnails()
        {
            if (this.IsLoading || this.Items.Count == 0)
            { 
                return;
            }
            // Iterates over a copy so that changes to Items during the awaits do not disturb the
            // loop; thumbnails reload one at a time.
            foreach (var item in this.Items.ToList())
            {
                await item.RefreshThumbnail();
            }
        }

        #endregion --- PUBLIC METHODS ---
    }
}

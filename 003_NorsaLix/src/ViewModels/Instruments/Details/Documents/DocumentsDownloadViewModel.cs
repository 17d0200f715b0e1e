/*
 * Passes each document download request straight to the injected download service and returns the
 * string that service produces for the given document id and file name.
 */
using NorsaLix.Services.Instruments.Documents;

namespace NorsaLix.ViewModels.Instruments.Details.Documents;

public class DocumentsDownloadViewModel : BaseViewModel
{
    private readonly IDocumentsDownloadService _downloadService;
    
    public DocumentsDownloadViewModel(IDocumentsDownloadService downloadService)
    {
        _downloadService = downloadService;
    }

    public async Task<string> DownloadDocument(string documentId, string filename)
    {
        return await _downloadService.DownloadDocument(documentId, filename);
    }
}

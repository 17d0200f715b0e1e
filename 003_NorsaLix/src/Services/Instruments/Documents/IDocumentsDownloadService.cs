/*
 * Downloads a document by id under a file name, and the result may be null.
 */
namespace NorsaLix.Services.Instruments.Documents
{
    public interface IDocumentsDownloadService
    {
        Task<string?> DownloadDocument(string documentId, string filename);
    }
}

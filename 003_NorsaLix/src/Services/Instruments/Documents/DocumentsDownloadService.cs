using NorsaLix.Services.Client;
using NorsaLix.Services.ExternalStorage;

namespace NorsaLix.Services.Instruments.Documents;

/// <summary>
/// Service class for handling document download operations.
/// </summary>
public class DocumentsDownloadService : IDocumentsDownloadService
{
    private readonly APIHttpClient _httpClient;
    private readonly IGetDownloadFullPath _getDownloadFullPath;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentsDownloadService"/> class.
    /// </summary>
    /// <param name="httpClient">The <see cref="APIHttpClient"/> instance used for API communication.</param>
    /// <param name="getDownloadFullPath">The <see cref="IGetDownloadFullPath"/> instance used to get download paths.</param>
    public DocumentsDownloadService(APIHttpClient httpClient, IGetDownloadFullPath getDownloadFullPath)
    {
        _httpClient = httpClient;
        _getDownloadFullPath = getDownloadFullPath;
    }

    /// <summary>
    /// Downloads a document from the API and saves it in the external storage.
    /// </summary>
    /// <param name="documentId">The ID of the document to download.</param>
    /// <param name="filename">The filename to use when saving the document.</param>
    /// <returns>The file path of the downloaded document.</returns>
    public async Task<string> DownloadDocument(string documentId, string filename)
    {
        var response = await _httpClient.GetAsync($"/documents/{documentId}/content");
        // The body is read whatever the type of its content: the HTTP handler in use decides it.
        var responseContent = response.Content;
        var destinationFile = _getDownloadFullPath.GetDownloadFullPath(filename);
        // File.Create overwrites an existing file of the same name at the destination.
        using var fs = File.Create(destinationFile);
        // The file stream is disposed at the end of the method, after the copy has completed.
        await responseContent.CopyToAsync(fs);
        return destinationFile;
    }
}

using NorsaLix.Dtos.Instruments.Documents;
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Services.Client;

namespace NorsaLix.Services.Instruments.Documents;

/// <summary>
/// Service class for managing documents.
/// </summary>
public class DocumentsService : IDocumentsService
{
    private readonly APIHttpClient _httpClient;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentsService"/> class.
    /// </summary>
    /// <param name="httpClient">The <see cref="APIHttpClient"/> instance used for API communication.</param>
    public DocumentsService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// Retrieves documents associated with a specific instrument.
    /// </summary>
    /// <param name="instrumentId">The ID of the instrument.</param>
    /// <param name="pageNumber">The page number for pagination.</param>
    /// <param name="pageSize">The page size for pagination.</param>
    /// <returns>A collection of <see cref="Document"/>.</returns>
    public async Task<IEnumerable<Document>> GetDocumentsByInstrumentId(string instrumentId, int pageNumber, int pageSize)
    {
        var response = await _httpClient.GetAsync($"/instruments/{instrumentId}/documents?pageNumber={pageNumber}&pageSize={pageSize}");
        var dtos = await Helpers.SerializerHelper.Deserialize<Dtos.PaginatedResponse<DocumentDto>>(response);
        return dtos?.Items?.ToDocuments() ?? new List<Document>();
    }

    /// <summary>
    /// Retrieves the thumbnail of a document.
    /// </summary>
    /// <param name="documentId">The ID of the document.</param>
    /// <returns>The byte array representing the document thumbnail.</returns>
    public async Task<byte[]> GetDocumentThumbnail(string documentId)
    {
        var response = await _httpClient.GetAsync($"/documents/{documentId}/thumbnail");
        // A non-stream body gives an empty array instead of an exception.
        if (response.Content is StreamContent content)
        {
            var streamToReadFrom = await content.ReadAsStreamAsync();
            var binaryReader = new BinaryReader(streamToReadFrom);
            // Relies on the stream reporting its Length; the cast to int limits the thumbnail to
            // int.MaxValue bytes.
            var bytes = binaryReader.ReadBytes((int)streamToReadFrom.Length);
            binaryReader.Dispose();
            streamToReadFrom.Dispose();
            return bytes;
        }
        return Array.Empty<byte>();
    }
}

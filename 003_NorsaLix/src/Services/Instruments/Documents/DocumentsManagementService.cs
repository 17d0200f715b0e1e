using NorsaLix.Dtos.Instruments.Documents;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments.Documents;
using NorsaLix.Services.Client;

namespace NorsaLix.Services.Instruments.Documents;

/// <summary>
/// Service class for managing documents.
/// </summary>
public class DocumentsManagementService : IDocumentsManagementService
{
    private readonly APIHttpClient _httpClient;
    /// <summary>
    /// Only these image types are accepted, compared case-insensitively.
    /// </summary>
    private readonly string[] _authorizedMimeType = { "image/jpeg", "image/jpg", "image/png" };

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentsManagementService"/> class.
    /// </summary>
    /// <param name="httpClient">The <see cref="APIHttpClient"/> instance used for API communication.</param>
    public DocumentsManagementService(APIHttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// Creates a new document.
    /// </summary>
    /// <param name="createData">The data required to create a document.</param>
    public async Task CreateDocument(DocumentCreateData createData)
    {
        // Validation runs before any request, so invalid data never creates a document on the API.
        CheckDocumentCreateData(createData);

        // Create the Dto in order to send the "Title"
        var documentCreateDto = createData.ToCreateDto();
        var content = SerializerHelper.Serialize(documentCreateDto);
        var postResponse = await _httpClient.PostAsync($"/instruments/{createData.InstrumentId}/documents", content);
        var responseDocumentDto = await SerializerHelper.Deserialize<Dtos.Instruments.Documents.DocumentDto>(postResponse);
        // Creation takes two calls: the metadata POST yields the document Id that the content PUT
        // needs.
        var createdDoc = responseDocumentDto.ToDocument();
        // Then send the BinaryContent ("Content", "ContentType", "Filename")
        try
        {
            var serializedFile = SerializerHelper.SerializeFile(createData.Content, createData.ContentType, createData.FileName);

            await _httpClient.PutAsync($"/documents/{createdDoc.Id}/content", serializedFile);
        }
        catch (Exception)
        {
            // Rollback so that user can redo the operation
            await _httpClient.DeleteAsync($"/documents/{createdDoc.Id}");

            throw;
        }
    }

    private void CheckDocumentCreateData(DocumentCreateData createData)
    {
        if (string.IsNullOrWhiteSpace(createData.Title))
            throw new ArgumentOutOfRangeException(nameof(createData.Title), "Cannot send this file to API. Title is missing.");

        // A null ContentType matches no entry and is rejected.
        if (!_authorizedMimeType.Any(mt => string.Equals(createData.ContentType, mt, StringComparison.CurrentCultureIgnoreCase)))
            throw new NotSupportedException($"Cannot send this file to API. Supported content type are :{string.Join(", ", _authorizedMimeType)}'.");

        if (createData.Content is null || createData.Content.Length == 0)
            throw new InvalidDataException("Cannot send this file to API. Content is missing.");
    }

    /// <summary>
    /// Updates an existing document.
    /// </summary>
    /// <param name="updateData">The data required to update a document.</param>
    public async Task UpdateDocument(DocumentUpdateData updateData)
    {
        var documentUpdateDto = updateData.ToDto();
        var content = SerializerHelper.Serialize(documentUpdateDto);
        await _httpClient.PatchAsync($"/documents/{updateData.Id}", content);
    }

    /// <summary>
    /// Deletes a document.
    /// </summary>
    /// <param name="documentId">The ID of the document to delete.</param>
    public async Task DeleteDocument(string documentId)
    {
        await _httpClient.DeleteAsync($"/documents/{documentId}");
    }
}

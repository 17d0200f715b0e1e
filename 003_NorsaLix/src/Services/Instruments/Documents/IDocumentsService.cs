/*
 * Declares reading one page of an instrument's documents, and fetching a document's thumbnail as
 * raw bytes.
 */
using NorsaLix.Models.Instruments.Documents;

namespace NorsaLix.Services.Instruments.Documents;

public interface IDocumentsService
{
    Task<IEnumerable<Document>> GetDocumentsByInstrumentId(string instrumentId, int pageNumber, int pageSize);
    Task<byte[]> GetDocumentThumbnail(string documentId);
}

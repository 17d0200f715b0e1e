/*
 * Declares creating, updating and deleting instrument documents: create and update take data
 * objects, delete takes only an id.
 */
using NorsaLix.Models.Instruments.Documents;

namespace NorsaLix.Services.Instruments.Documents;

public interface IDocumentsManagementService
{
    Task CreateDocument(DocumentCreateData createData);
    Task UpdateDocument(DocumentUpdateData updateData);
    Task DeleteDocument(string documentId);
}

/*
 * Turns a document title edit into a JSON Patch, typed against a base DTO that holds only that
 * field.
 */
using NorsaLix.Models.Instruments.Documents;
using SystemTextJsonPatch;

namespace NorsaLix.Dtos.Instruments.Documents
{
    public class DocumentUpdateDataBaseDto
    {
        public string Title { get; set; }
    }

    public class DocumentUpdateDataDto : JsonPatchDocument<DocumentUpdateDataBaseDto>
    {
    }

    public static class DocumentUpdateDataDtoExtensions
    {
        public static DocumentUpdateDataDto ToDto(this DocumentUpdateData updateData)
        {
            var dto = new DocumentUpdateDataDto();
            // The replace operation is added even when Title is null, and null is then sent as the
            // new value.
            dto.Replace(d => d.Title, updateData.Title);
            return dto;
        }
    }
}

/*
 * Carries a new document's title and file name, copied from the creation model by an extension
 * method so callers can write createData.ToCreateDto().
 */
using NorsaLix.Models.Instruments.Documents;

namespace NorsaLix.Dtos.Instruments.Documents
{
    public class DocumentCreateDataDto
    {
        public string Title { get; set; }
        public string FileName { get; set; }
    }

    public static class DocumentCreateDataDtoExtensions
    {
        public static DocumentCreateDataDto ToCreateDto(this DocumentCreateData createData)
        {
            return new DocumentCreateDataDto { Title = createData.Title, FileName = createData.FileName };
        }
    }
}

/*
 * Maps document DTOs into Document models one field at a time, either singly or over a sequence.
 */
using NorsaLix.Models.Instruments.Documents;

namespace NorsaLix.Dtos.Instruments.Documents
{
    public class DocumentDto
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Comment { get; set; }
        public string FileName { get; set; }
        public string Link { get; set; }
        public bool HasThumbnail { get; set; }
    }

    public static class DocumentDtoExtensions
    {
        /// <summary>
        /// All six fields are copied unchanged and nothing is checked, so null strings stay null.
        /// </summary>
        public static Document ToDocument(this DocumentDto dto)
        {
            return new Document
            {
                Id = dto.Id,
                Title = dto.Title,
                Comment = dto.Comment,
                FileName = dto.FileName,
                Link = dto.Link,
                HasThumbnail = dto.HasThumbnail
            };
        }

        public static IEnumerable<Document> ToDocuments(this IEnumerable<DocumentDto> dtos)
        {
            // Select is lazy: no Document exists until the result is enumerated, and each
            // enumeration builds fresh objects.
            return dtos.Select(dto => dto.ToDocument());
        }
    }
}

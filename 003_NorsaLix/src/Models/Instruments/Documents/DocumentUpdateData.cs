/*
 * Identifies a document by id and gives its new title.
 */
namespace NorsaLix.Models.Instruments.Documents
{
    public class DocumentUpdateData
    {
        public string Id { get; set; } = null!;
        public string Title { get; set; } = null!;
    }
}

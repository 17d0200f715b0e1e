/*
 * Gathers what uploading a new document needs: the target instrument id, a content stream, its
 * content type, a title and a file name.
 */
namespace NorsaLix.Models.Instruments.Documents
{
    public class DocumentCreateData
    {
        public string InstrumentId { get; set; } = null!;
        public Stream Content { get; set; } = null!;
        public string ContentType { get; set; } = null!;
        public string Title { get; set; } = null!;
        public string FileName { get; set; } = null!;
    }
}

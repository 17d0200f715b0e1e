/*
 * Describes one stored document: its id, title, comment, file name and link, and whether a
 * thumbnail exists.
 */
namespace NorsaLix.Models.Instruments.Documents
{
    public class Document
    {
        public string Id { get; set; } = null!;
        public string Title { get; set; } = null!;
        public string Comment { get; set; } = null!;
        public string FileName { get; set; } = null!;
        public string Link { get; set; } = null!;

        public bool HasThumbnail { get; set; }
    }
}

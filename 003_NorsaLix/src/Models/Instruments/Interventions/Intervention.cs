/*
 * Describes one intervention on an instrument: its name, an optional date, assessment, provider,
 * worker and comment, and the documents attached to it.
 */
using NorsaLix.Models.Instruments.Documents;

namespace NorsaLix.Models.Instruments.Interventions
{
    public class Intervention
    {
        public string Id { get; set; } = null!;
        public string Name { get; set; } = null!;
        public DateTime? InterventionDate { get; set; }
        public string? Assessment { get; set; }
        public string? Provider { get; set; }
        public string? Worker { get; set; }
        public string? Comment { get; set; }
        public IEnumerable<Document> Documents { get; set; } = null!;
    }
}

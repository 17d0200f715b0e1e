/*
 * Gathers the input for recording a new intervention on an instrument. The date is required, while
 * assessment, provider, worker and comment may be null.
 */
namespace NorsaLix.Models.Instruments.Interventions
{
    public class InterventionCreationData
    {
        public string InstrumentId { get; set; } = null!;
        public string InterventionName { get; set; } = null!;
        public DateTime InterventionDate { get; set; }
        public string? Assessment { get; set; }
        public string? Provider { get; set; }
        public string? Worker { get; set; }
        public string? Comment { get; set; }
    }
}

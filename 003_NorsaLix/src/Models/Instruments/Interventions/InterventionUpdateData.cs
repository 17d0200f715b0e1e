/*
 * Carries the edited values of an existing intervention, which is found by Id. The date is
 * required, while the other details may be null.
 */
namespace NorsaLix.Models.Instruments.Interventions
{
    public class InterventionUpdateData
    {
        public string Id { get; set; } = null!;
        public string InterventionName { get; set; } = null!;
        public DateTime InterventionDate { get; set; }
        public string? Assessment { get; set; }
        public string? Provider { get; set; }
        public string? Worker { get; set; }
        public string? Comment { get; set; }
    }
}

/*
 * Holds only the name of an intervention worker.
 */
namespace NorsaLix.Models.Instruments.Interventions
{
    public class InterventionWorker
    {
        public string Name { get; set; } = null!;
    }
}

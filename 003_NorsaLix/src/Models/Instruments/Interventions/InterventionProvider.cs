/*
 * Holds only the name of an intervention provider.
 */
namespace NorsaLix.Models.Instruments.Interventions
{
    public class InterventionProvider
    {
        public string Name { get; set; } = null!;
    }
}

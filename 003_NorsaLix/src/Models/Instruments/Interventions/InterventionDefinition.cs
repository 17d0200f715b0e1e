/*
 * Holds only the name of an intervention definition.
 */
namespace NorsaLix.Models.Instruments.Interventions
{
    public class InterventionDefinition
    {
        public string Name { get; set; } = null!;
    }
}

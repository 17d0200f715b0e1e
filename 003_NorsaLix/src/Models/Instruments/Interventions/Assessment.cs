/*
 * Holds only the name of an assessment.
 */
namespace NorsaLix.Models.Instruments.Interventions
{
    public class Assessment
    {
        public string Name { get; set; } = null!;
    }
}

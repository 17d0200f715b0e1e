/*
 * Maps intervention definition DTOs, each holding only a name, into InterventionDefinition models,
 * singly or as a lazy sequence.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    public class InterventionDefinitionDto
    {
        public string Name { get; set; }
    }

    public static class InterventionDefinitionDtoExtensions
    {
        /// <summary>
        /// The name is copied unchanged, with no lookup or trimming.
        /// </summary>
        public static InterventionDefinition ToInterventionDefinition(this InterventionDefinitionDto dto)
        {
            return new InterventionDefinition
            {
                Name = dto.Name
            };
        }

        public static IEnumerable<InterventionDefinition> ToInterventionDefinitions(this IEnumerable<InterventionDefinitionDto> dtos)
        {
            // Produces one model per DTO, in the same order.
            return dtos.Select(dto => dto.ToInterventionDefinition());
        }
    }
}

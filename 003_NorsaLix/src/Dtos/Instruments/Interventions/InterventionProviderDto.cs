/*
 * Maps intervention provider DTOs, which hold only a name, into InterventionProvider models, one
 * by one or over a sequence.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    public class InterventionProviderDto
    {
        public string Name { get; set; }
    }

    public static class InterventionProviderDtoExtensions
    {
        /// <summary>
        /// A null name is kept as null.
        /// </summary>
        public static InterventionProvider ToInterventionProvider(this InterventionProviderDto dto)
        {
            return new InterventionProvider
            {
                Name = dto.Name
            };
        }

        public static IEnumerable<InterventionProvider> ToInterventionProviders(this IEnumerable<InterventionProviderDto> dtos)
        {
            // The mapping is lazy, so each enumeration of the result maps the DTOs again.
            return dtos.Select(dto => dto.ToInterventionProvider());
        }
    }
}

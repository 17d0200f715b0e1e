/*
 * Maps intervention worker DTOs, each just a name, into InterventionWorker models, singly or over
 * a sequence.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    public class InterventionWorkerDto
    {
        public string Name { get; set; }
    }

    public static class InterventionWorkerDtoExtensions
    {
        public static InterventionWorker ToInterventionWorker(this InterventionWorkerDto dto)
        {
            return new InterventionWorker
            {
                Name = dto.Name
            };
        }

        public static IEnumerable<InterventionWorker> ToInterventionWorkers(this IEnumerable<InterventionWorkerDto> dtos)
        {
            // A deferred projection in input order, where a null sequence makes Select throw
            // ArgumentNullException.
            return dtos.Select(dto => dto.ToInterventionWorker());
        }
    }
}

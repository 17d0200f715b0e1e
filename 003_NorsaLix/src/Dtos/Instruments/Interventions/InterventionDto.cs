/*
 * Maps an intervention DTO and its attached documents into an Intervention model, reusing the
 * document mapper for the nested list.
 */
using NorsaLix.Dtos.Instruments.Documents;
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    public class InterventionDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// This date is nullable, so an intervention read back may have no date, unlike the
        /// creation and update DTOs.
        /// </summary>
        public DateTime? InterventionDate { get; set; }
        public string Assessment { get; set; }
        public string Provider { get; set; }
        public string Worker { get; set; }
        public string Comment { get; set; }
        public IEnumerable<DocumentDto> Documents { get; set; }
    }

    public static class InterventionDtoExtensions
    {
        public static Intervention ToIntervention(this InterventionDto dto)
        {
            return new Intervention
            {
                Id = dto.Id,
                Name = dto.Name,
                InterventionDate = dto.InterventionDate,
                Assessment = dto.Assessment,
                Provider = dto.Provider,
                Worker = dto.Worker,
                Comment = dto.Comment  ,
                Documents = dto.Documents.ToDocuments()
            };
        }

        public static IEnumerable<Intervention> ToInterventions(this IEnumerable<InterventionDto> dtos)
        {
            return dtos.Select(dto => dto.ToIntervention());
        }
    }
}

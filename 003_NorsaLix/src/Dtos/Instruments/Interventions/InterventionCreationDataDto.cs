/*
 * Builds the DTO for creating an intervention from the creation model, copying its name, date,
 * assessment, provider, worker and comment.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    public class InterventionCreationDataDto
    {
        public string Name{ get; set; }
        /// <summary>
        /// Unlike the date in InterventionDto, this one is not nullable, so a creation always
        /// carries a concrete date.
        /// </summary>
        public DateTime InterventionDate { get; set; }
        public string Assessment { get; set; }
        public string Provider { get; set; }
        public string Worker { get; set; }
        public string Comment { get; set; }
    }

    public static class InterventionCreationDataDtoExtensions
    {
        /// <summary>
        /// The model's InterventionName becomes Name, and every other field keeps its name.
        /// </summary>
        public static InterventionCreationDataDto ToDto(this InterventionCreationData creationData)
        {
            return new InterventionCreationDataDto
            {
                Name = creationData.InterventionName,
                InterventionDate = creationData.InterventionDate,
                Assessment = creationData.Assessment,
                Provider = creationData.Provider,
                Worker = creationData.Worker,
                Comment = creationData.Comment
            };
        }
    }
}

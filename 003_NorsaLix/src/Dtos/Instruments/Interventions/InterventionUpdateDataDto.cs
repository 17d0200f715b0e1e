/*
 * Builds a JSON Patch for editing an intervention, typed against a base DTO that lists the six
 * editable fields.
 */
using NorsaLix.Models.Instruments.Interventions;
using SystemTextJsonPatch;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    /// <summary>
    /// This class serves only as the patch target, and its property names decide the paths the
    /// replace operations point at.
    /// </summary>
    public class InterventionUpdateDataBaseDto
    {
        public string Name { get; set; }
        public DateTime InterventionDate { get; set; }
        public string Assessment { get; set; }
        public string Provider { get; set; }
        public string Worker { get; set; }
        public string Comment { get; set; }
    }

    public class InterventionUpdateDataDto : JsonPatchDocument<InterventionUpdateDataBaseDto>
    {
    }

    public static class InterventionUpdateDataDtoExtensions
    {
        /// <summary>
        /// Adds six replace operations every time, so all fields are sent even when unchanged. The
        /// model's InterventionName maps to the Name path.
        /// </summary>
        public static InterventionUpdateDataDto ToDto(this InterventionUpdateData updateData)
        {
            var dto = new InterventionUpdateDataDto();
            dto.Replace(d => d.Name, updateData.InterventionName);
            dto.Replace(d => d.InterventionDate, updateData.InterventionDate);
            dto.Replace(d => d.Assessment, updateData.Assessment);
            dto.Replace(d => d.Provider, updateData.Provider);
            dto.Replace(d => d.Worker, updateData.Worker);
            dto.Replace(d => d.Comment, updateData.Comment);
            return dto;
        }
    }
}

/*
 * Carries an assessment name and maps it into Assessment models, either from one DTO or as a
 * lazily mapped sequence.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Dtos.Instruments.Interventions
{
    public class AssessmentDto
    {
        public string Name { get; set; }
    }

    public static class AssessmentDtoExtensions
    {
        /// <summary>
        /// Only Name is copied, and a null name stays null.
        /// </summary>
        public static Assessment ToAssessment(this AssessmentDto dto)
        {
            return new Assessment
            {
                Name = dto.Name
            };
        }

        public static IEnumerable<Assessment> ToAssessments(this IEnumerable<AssessmentDto> dtos)
        {
            return dtos.Select(dto => dto.ToAssessment());
        }
    }
}

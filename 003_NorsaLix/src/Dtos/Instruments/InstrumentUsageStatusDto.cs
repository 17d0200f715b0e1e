/*
 * Maps usage status DTOs, which hold just a name, into InstrumentUsageStatus models, singly or
 * over a sequence.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentUsageStatusDto
    {
        public string Name { get; set; }
    }

    public static class InstrumentUsageStatusDtoExtensions
    {
        public static InstrumentUsageStatus ToUsageStatus(this InstrumentUsageStatusDto dto)
        {
            return new InstrumentUsageStatus
            {
                Name = dto.Name
            };
        }

        public static IEnumerable<InstrumentUsageStatus> ToUsageStatuses(this IEnumerable<InstrumentUsageStatusDto> dtos)
        {
            // The Select is deferred, so nothing is mapped until the caller enumerates.
            return dtos.Select(dto => dto.ToUsageStatus());
        }
    }
}

/*
 * Wraps a status name and maps it into InstrumentStatus models, either alone or over a sequence.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentStatusDto
    {
        public string Name { get; set; }
    }

    public static class InstrumentStatusDtoExtensions
    {
        public static InstrumentStatus ToStatus(this InstrumentStatusDto dto)
        {
            return new InstrumentStatus
            {
                Name = dto.Name
            };
        }

        public static IEnumerable<InstrumentStatus> ToStatuses(this IEnumerable<InstrumentStatusDto> dtos)
        {
            // A lazy projection that makes a fresh model per DTO on each enumeration.
            return dtos.Select(dto => dto.ToStatus());
        }
    }
}

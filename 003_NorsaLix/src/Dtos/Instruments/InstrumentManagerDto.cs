/*
 * Maps manager DTOs, each a code and a name, into InstrumentManager models, one at a time or over
 * a sequence.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentManagerDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public static class InstrumentManagerDtoExtensions
    {
        public static InstrumentManager ToManager(this InstrumentManagerDto dto)
        {
            return new InstrumentManager
            {
                Name = dto.Name,
                Code = dto.Code
            };
        }

        public static IEnumerable<InstrumentManager> ToManagers(this IEnumerable<InstrumentManagerDto> dtos)
        {
            // This is lazy like the other sequence mappers, and Select rejects a null sequence
            // with ArgumentNullException.
            return dtos.Select(dto => dto.ToManager());
        }
    }
}

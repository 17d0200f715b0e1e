/*
 * Maps location DTOs, each a code and a name, into InstrumentLocation models, singly or lazily
 * over a sequence.
 */
using NorsaLix.Models.Instruments;
using System.Collections.Generic;
using System.Linq;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentLocationDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public static class InstrumentLocationDtoExtensions
    {
        public static InstrumentLocation ToLocation(this InstrumentLocationDto dto)
        {
            return new InstrumentLocation
            {
                Name = dto.Name,
                Code = dto.Code
            };
        }

        public static IEnumerable<InstrumentLocation> ToLocations(this IEnumerable<InstrumentLocationDto> dtos)
        {
            // Enumerating the result twice maps every DTO twice and gives distinct model objects.
            return dtos.Select(dto => dto.ToLocation());
        }
    }
}

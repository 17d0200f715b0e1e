/*
 * Maps manufacturer DTOs into InstrumentManufacturer models, keeping the measurement domain
 * alongside the name.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentManufacturerDto
    {
        public string MeasurementDomain { get; set; }
        public string Name { get; set; }
    }

    public static class InstrumentManufacturerDtoExtensions
    {
        /// <summary>
        /// Both strings are copied as they are, nulls included, and the domain filters nothing
        /// here.
        /// </summary>
        public static InstrumentManufacturer ToManufacturer(this InstrumentManufacturerDto dto)
        {
            return new InstrumentManufacturer
            {
                MeasurementDomain = dto.MeasurementDomain,
                Name = dto.Name
            };
        }

        public static IEnumerable<InstrumentManufacturer> ToManufacturers(this IEnumerable<InstrumentManufacturerDto> dtos)
        {
            // Results are produced lazily, one model per DTO in input order.
            return dtos.Select(dto => dto.ToManufacturer());
        }
    }
}

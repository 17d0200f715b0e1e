/*
 * Maps manufacturer reference DTOs into models. Each one carries its own name plus a designation,
 * type and manufacturer, the same three values GetManufacturerReferences takes to narrow its
 * lookup.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentManufacturerReferenceDto
    {
        public string Designation { get; set; }
        public string Type { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
    }

    public static class InstrumentManufacturerReferenceDtoExtensions
    {
        /// <summary>
        /// This is a straight copy of four strings, with no combination or validation.
        /// </summary>
        public static InstrumentManufacturerReference ToManufacturerReference(this InstrumentManufacturerReferenceDto dto)
        {
            return new InstrumentManufacturerReference
            {
                Designation = dto.Designation,
                Type = dto.Type,
                Manufacturer = dto.Manufacturer,
                Name = dto.Name
            };
        }

        public static IEnumerable<InstrumentManufacturerReference> ToManufacturerReferences(this IEnumerable<InstrumentManufacturerReferenceDto> dtos)
        {
            // Lazily yields one model per DTO, in input order.
            return dtos.Select(dto => dto.ToManufacturerReference());
        }
    }
}

/*
 * Turns a filter entry, which is a value with its instrument count, into a filter model tagged
 * with a property.
 */
using NorsaLix.Models.Instruments.Filters;

namespace NorsaLix.Dtos.Instruments.Filters
{
    public class InstrumentFilterDto
    {
        public string Value { get; set; }
        public int Count { get; set; }
    }

    public static class InstrumentFilterDtoExtensions
    {
        /// <summary>
        /// The property is not in the DTO and comes from the caller, while Count lands in
        /// InstrumentsCount.
        /// </summary>
        public static InstrumentFilter ToInstrumentFilter(this InstrumentFilterDto dto, InstrumentFilterProperty filterProperty)
        {
            return new InstrumentFilter
            {
                Value = dto.Value,
                InstrumentsCount = dto.Count,
                Property = filterProperty
            };
        }

        public static IEnumerable<InstrumentFilter> ToInstrumentFilters(this IEnumerable<InstrumentFilterDto> dtos,
            InstrumentFilterProperty filterProperty)
        {
            // Every filter in the sequence gets the same property.
            return dtos.Select(dto => dto.ToInstrumentFilter(filterProperty));
        }
    }
}

/*
 * Declares a paged lookup of filter values for one property, narrowed by optional search text and
 * the filters already set.
 */
using NorsaLix.Models.Instruments.Filters;

namespace NorsaLix.Services.Instruments.Filters;

public interface IInstrumentsFiltersService
{
    Task<IEnumerable<InstrumentFilter>> GetInstrumentsFiltersByProperty(InstrumentFilterProperty filterProperty, string? valueSearch, InstrumentFilters currentFiltersParameters, int pageNumber, int pageSize);
}

/*
 * Fetches instruments a page at a time, either by structured filters or by one global search
 * string, or fetches a single instrument by id.
 */
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Instruments.Filters;

namespace NorsaLix.Services.Instruments
{
    public interface IInstrumentsService
    {
        Task<IEnumerable<Instrument>> GetInstruments(InstrumentFilters currentFilters, int pageNumber, int pageSize);
        Task<IEnumerable<Instrument>> GetInstruments(string globalSearch, int pageNumber, int pageSize);
        Task<Instrument> GetInstrumentById(string id);
    }
}

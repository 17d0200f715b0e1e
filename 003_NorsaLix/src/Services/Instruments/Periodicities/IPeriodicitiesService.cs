/*
 * Declares a paged, asynchronous read of one instrument's periodicities, by instrument id.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Services.Instruments.Periodicities
{
    public interface IPeriodicitiesService
    {
        Task<IEnumerable<Periodicity>> GetPeriodicitiesByInstrumentId(string instrumentId, int pageNumber, int pageSize);
    }
}

/*
 * Declares a paged, asynchronous read of the interventions of one instrument, by id.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Services.Instruments.Interventions;

public interface IInterventionsService
{
    Task<IEnumerable<Intervention>> GetInterventionsByInstrumentId(string instrumentId, int pageNumber, int pageSize);
}

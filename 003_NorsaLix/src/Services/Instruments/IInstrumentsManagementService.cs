/*
 * Contract for paged lookups of instrument field values and for updating an instrument. Each
 * lookup takes free search text plus a page number and size, and some are narrowed by a parent
 * value.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Services.Instruments
{
    public interface IInstrumentsManagementService
    {
        Task<IEnumerable<InstrumentUsageStatus>> GetUsageStatuses(string searchValue, int pageNumber, int pageSize);
        /// <summary>
        /// The location code is nullable here, while GetManagers requires one.
        /// </summary>
        Task<IEnumerable<InstrumentLocation>> GetLocations(string? code, string searchValue, int pageNumber, int pageSize);
        Task<IEnumerable<InstrumentLocation>> GetTemporaryLocations(string? code, string searchValue, int pageNumber, int pageSize);
        Task<IEnumerable<InstrumentManager>> GetManagers(string code, string searchValue, int pageNumber, int pageSize);
        Task<IEnumerable<InstrumentStatus>> GetStatuses(string searchValue, int pageNumber, int pageSize);
        Task<IEnumerable<InstrumentManufacturer>> GetManufacturers(string designation, string searchValue, int pageNumber,
            int pageSize);
        /// <summary>
        /// Narrowed by designation, type and manufacturer, the same three fields that each returned
        /// reference carries.
        /// </summary>
        Task<IEnumerable<InstrumentManufacturerReference>> GetManufacturerReferences(string designation, string type, string manufacturer, string searchValue,
            int pageNumber, int pageSize);
        Task UpdateInstrument(InstrumentUpdateData updateData);
    }
}

/*
 * Holds the single in-memory InstrumentFilters set, which is loaded from filter storage on
 * construction, and keeps storage in step when a property's filter list or the global search text
 * changes. Each setter updates the in-memory value first. It then either saves the new contents or
 * clears the stored entry when nothing remains. Changes to the search text are broadcast through
 * GlobalFilterChanged. A disconnection clears everything through the same ClearFilters path as an
 * explicit clear.
 */
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Storage.Filters;
using NorsaLix.ViewModels.Connection;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Filters
{
    public class InstrumentFiltersViewModel
    {
        public delegate void GlobalFilterChangedDelegate(string newValue);
        /// <summary>
        /// Raised after the search text is set or cleared, with the new value, which is null after
        /// ClearFilters.
        /// </summary>
        public event GlobalFilterChangedDelegate GlobalFilterChanged;
        public InstrumentFilters Filters { get; }
        private readonly IFiltersStorageService _filtersStorageService;

        public InstrumentFiltersViewModel(
            IFiltersStorageService filtersStorageService,
            DisconnectionViewModel disconnectionVM)
        {
            _filtersStorageService = filtersStorageService;
            // Filters can only be assigned here, so the other view models that read
            // _filtersVM.Filters all share this one instance.
            Filters = _filtersStorageService.LoadInstrumentFilters();
            // A disconnection runs ClearFilters, which wipes both the in-memory filters and the
            // stored ones.
            disconnectionVM.OnDisconnected += ClearFilters;
        }

        public bool HasFilters()
        {
            return Filters.HasFilters();
        }

        public IEnumerable<InstrumentFilter> GetAllInstrumentFilters()
        {
            return Filters.GetAllInstrumentFilters();
        }

        public IEnumerable<InstrumentFilter> GetFiltersByProperty(InstrumentFilterProperty filterProperty)
        {
            return Filters.GetFiltersByProperty(filterProperty);
        }

        public string GetGlobalFilter()
        {
            return Filters.Search;
        }

        public async Task SetGlobalFilter(string globalSearchValue)
        {
            Filters.Search = globalSearchValue;
            // Null or empty text removes the stored search instead of saving an empty one, while
            // the in-memory Search keeps exactly what was passed.
            if (!string.IsNullOrEmpty(globalSearchValue))
            {
                await _filtersStorageService.SetGlobalFilter(globalSearchValue);
            }
            else
            {
                _filtersStorageService.ClearGlobalFilter();
            }
            GlobalFilterChanged?.Invoke(Filters.Search);
        }

        public async Task SetFiltersByProperty(
            InstrumentFilterProperty property, 
            IEnumerable<InstrumentFilter> filters)
        {
            var currentFilters = Filters.GetFiltersByProperty(property);
            // Clear and Add act on the collection that Filters returns for the property, and
            // clearing first makes this a full replacement: {A,B} with input {C} becomes {C}.
            currentFilters.Clear();
            if (filters.Any())
            {
                foreach (var filter in filters)
                {
                    currentFilters.Add(filter);
                }
                await _filtersStorageService.SetFiltersByProperty(property, currentFilters);
            }
            else
            {
                // An empty input leaves the property's collection empty and removes its stored
                // entry rather than saving an empty list.
                _filtersStorageService.ClearFiltersByProperty(property);
            }
        }

        public async Task RemoveFilter(InstrumentFilter filter)
        {
            // The filter's own Property selects which collection it is removed from.
            var currentFilters = Filters.GetFiltersByProperty(filter.Property);
            currentFilters.Remove(filter);
            if (currentFilters.Any())
            {
                await _filtersStorageService.SetFiltersByProperty(filter.Property, currentFilters);
            }
            else
            {
                _filtersStorageService.ClearFiltersByProperty(filter.Property);
            }
        }
        
        public void ClearFilters()
        {
            // Uses reflection to find every public property of InstrumentFilters whose type is
            // assignable to ICollection<InstrumentFilter>, skipping special-name members, so each
            // per-property collection is emptied without naming it.
            var filterCollections = typeof(InstrumentFilters).GetProperties()
                .Where(p => !p.IsSpecialName && p.PropertyType.IsAssignableTo(typeof(ICollection<InstrumentFilter>)))
                .Select(p => (ICollection<InstrumentFilter>)p.GetValue(Filters));
            foreach(var filterCollection in filterCollections)
            {
                filterCollection.Clear();
            }
            // Search is not a collection, so it is reset here. Raising the event afterwards lets
            // listeners such as the search box pick up the null.
            Filters.Search = null;
            _filtersStorageService.ClearFilters();
            GlobalFilterChanged?.Invoke(Filters.Search);
        }
    }
}

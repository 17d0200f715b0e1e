/*
 * Loads the paged instrument list, either with every applied filter or, when filters are
 * deactivated, with only the global search text. It listens to the shared filter view model, so
 * clearing the search turns filters back on. It also listens to the update notifier, so
 * instruments already shown are fetched again by id. It starts Shell navigation to the filter and
 * detail pages, passing the chosen property or instrument id as a query parameter.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Instruments;
using NorsaLix.ViewModels.Instruments.Filters;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments
{
    public partial class InstrumentsListViewModel : SelectableCollectionLoaderViewModel<Instrument>
    {
        private readonly InstrumentFiltersViewModel _instrumentFiltersVM;
        private readonly IInstrumentsService _instrumentsService;

        public bool ApplyFilters
        {
            get => _applyFilters;
            private set
            {
                // PropertyChanged is raised only on an actual change.
                if (value == _applyFilters) return;
                _applyFilters = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Filters start active.
        /// </summary>
        private bool _applyFilters = true;

        public InstrumentsListViewModel(
            InstrumentFiltersViewModel instrumentFiltersVM, 
            IInstrumentsService instrumentsService,
            InstrumentsUpdateNotifierViewModel instrumentsUpdateNotifierVM)
        {
            _instrumentFiltersVM = instrumentFiltersVM;
            _instrumentsService = instrumentsService;
            _instrumentFiltersVM.GlobalFilterChanged += OnGlobalFilterChanged;
            instrumentsUpdateNotifierVM.InstrumentsUpdated += UpdateInstrumentsByIds;
        }

        private async Task UpdateInstrumentsByIds(IEnumerable<string> instrumentIds)
        {
            // Only items already loaded are touched. Each one whose id is in the list is fetched
            // again and stored in the same item, in turn. For ids {a,c} with a, b and c loaded,
            // that means two fetches, one after the other.
            foreach (var selectableInstrument in Items)
            {
                if (instrumentIds.Contains(selectableInstrument.Item.Id))
                {
                    selectableInstrument.Item = await _instrumentsService.GetInstrumentById(selectableInstrument.Item.Id);
                }
            }
        }

        protected override Task<IEnumerable<Instrument>> GetSelectableItems(int pageNumber, int pageSize)
        {
            // ApplyFilters picks between the overload that takes the whole filter set and the one
            // that takes only Search.
            return ApplyFilters ?
                _instrumentsService.GetInstruments(_instrumentFiltersVM.Filters, pageNumber, pageSize) :
                _instrumentsService.GetInstruments(_instrumentFiltersVM.Filters.Search, pageNumber, pageSize);
        }

        public override async Task Refresh()
        {
            // Selection mode is left before the base class reloads the items.
            ExitSelectionMode();
            await base.Refresh();
        }

        public void DeactivateFilters()
        {
            // With no filters applied, ApplyFilters stays as it is.
            if (!_instrumentFiltersVM.HasFilters()) return;
            ApplyFilters = false;
        }

        public void ActivateFilters()
        {
            ApplyFilters = true;
        }

        private void OnGlobalFilterChanged(string newValue)
        {
            // Only a null, empty or whitespace search reactivates filters. A non-empty one leaves
            // ApplyFilters unchanged.
            if(string.IsNullOrWhiteSpace(newValue))
            {
                ActivateFilters();
            }
        }

        [RelayCommand]
        public async Task GoToFilters(InstrumentFilterProperty filterProperty)
        {
            // The key matches the "filterProperty" query parameter that
            // InstrumentPropertyFiltersViewModel maps onto FilterProperty.
            await Shell.Current.GoToAsync($"///instruments-filters", true, new Dictionary<string, object>
            {
                ["filterProperty"] = filterProperty
            });
        }

        public async Task GoToDetails(SelectableItemViewModel<Instrument> selectableInstrument)
        {
            await Shell.Current.GoToAsync($"///instrument", true, new Dictionary<string, object>
            {
                ["instrumentId"] = selectableInstrument.Item.Id
            });
        }
    }
}

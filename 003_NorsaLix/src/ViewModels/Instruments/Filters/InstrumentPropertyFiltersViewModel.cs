/*
 * Lists the selectable values for one filter property, paged and narrowed by a search text, with
 * the values already applied preselected. Navigation sets FilterProperty from the "filterProperty"
 * query parameter. That resets the list, restores the stored selection and reloads. Confirming
 * writes the selection back as the property's full filter list and navigates back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.Services.Instruments.Filters;
using NorsaLix.ViewModels.Navigation;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Filters
{
    [QueryProperty(nameof(FilterProperty), "filterProperty")]
    public partial class InstrumentPropertyFiltersViewModel : SelectableCollectionLoaderViewModel<InstrumentFilter>
    {
        private readonly InstrumentFiltersViewModel _filtersVM;
        private readonly IInstrumentsFiltersService _filtersService;
        private readonly InstrumentsBackNavigationViewModel _backNavigationVM;
        private InstrumentFilterProperty filterProperty;

        [ObservableProperty]
        private string searchValue;

        public InstrumentFilterProperty FilterProperty
        {
            get => filterProperty;
            set
            {
                SetProperty(ref filterProperty, value);
                // The reset runs on every assignment, even when SetProperty finds the value
                // unchanged.
                HandleFilterPropertyChanged();
            }
        }

        public InstrumentPropertyFiltersViewModel(
            InstrumentFiltersViewModel filtersVM,
            IInstrumentsFiltersService filtersService,
            InstrumentsBackNavigationViewModel backNavigationVM)
        {
            _filtersVM = filtersVM;
            _filtersService = filtersService;
            _backNavigationVM = backNavigationVM;
        }

        /// <summary>
        /// As an async void method, it lets the setter return before the reload started by
        /// ClearSearchValue finishes.
        /// </summary>
        private async void HandleFilterPropertyChanged()
        {
            Clear();
            SetCurrentlyAppliedFiltersInSelectedFilters();
            await ClearSearchValue();
        }

        protected override async Task<IEnumerable<InstrumentFilter>> GetSelectableItems(int pageNumber, int pageSize)
        {
            // None yields an empty page without calling the service.
            if (FilterProperty == InstrumentFilterProperty.None) return Array.Empty<InstrumentFilter>();
            // Passes the full current Filters together with the property, the search text and the
            // paging values.
            return await _filtersService.GetInstrumentsFiltersByProperty(FilterProperty, SearchValue, _filtersVM.Filters, pageNumber, pageSize);
        }

        [RelayCommand]
        private async Task ClearSearchValue()
        {
            SearchValue = null;
            await Refresh();
        }

        private void SetCurrentlyAppliedFiltersInSelectedFilters()
        {
            var storedItems = _filtersVM.GetFiltersByProperty(FilterProperty);
            SetSelectedItems(storedItems);
            // The flag is reset after SetSelectedItems, so the preselected stored filters count as
            // the unchanged starting state.
            SelectedFiltersChanged = false;
        }

        [RelayCommand]
        public async Task UpdateSelectedFilters()
        {
            // SelectedItems replaces the property's whole filter list, and an empty selection
            // removes the property's stored filters.
            await _filtersVM.SetFiltersByProperty(FilterProperty, SelectedItems);
            await _backNavigationVM.NavigateBackAndRefresh(refresh: true, collapse: true);
        }
    }
}

/*
 * Shows the currently applied instrument filters as a list and lets the user drop one filter or
 * all of them. Every change goes through the shared InstrumentFiltersViewModel, and the view then
 * returns to the previous page with a refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NorsaLix.Models.Instruments.Filters;
using NorsaLix.ViewModels.Navigation;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Filters
{
    public partial class InstrumentClearFiltersViewModel : BaseViewModel
    {
        private readonly InstrumentFiltersViewModel _filtersVM;
        private readonly InstrumentsBackNavigationViewModel _backNavigationVM;

        [ObservableProperty]
        private ObservableCollection<InstrumentFilter> currentFilters;

        public InstrumentClearFiltersViewModel(InstrumentFiltersViewModel filtersVM, InstrumentsBackNavigationViewModel backNavigationVM)
        {
            _filtersVM = filtersVM;
            _backNavigationVM = backNavigationVM;
            Init();
        }

        public void Init()
        {
            // Copies the stored filters into a new collection at this moment, so later changes to
            // the stored set appear here only if Init runs again.
            CurrentFilters = new ObservableCollection<InstrumentFilter>(_filtersVM.GetAllInstrumentFilters());
        }

        /// <summary>
        /// Removes the filter from the stored set first, then from the shown list, then goes back
        /// and reloads the list; unlike ClearFilters, the filters section stays open.
        /// </summary>
        [RelayCommand]
        private async Task RemoveFilter(InstrumentFilter instrumentFilter)
        {
            await _filtersVM.RemoveFilter(instrumentFilter);
            CurrentFilters.Remove(instrumentFilter);
            await _backNavigationVM.NavigateBackAndRefresh(refresh: true, collapse: false);
        }

        [RelayCommand]
        public async Task ClearFilters()
        {
            // Clearing everything asks back navigation to collapse the filters section, in
            // contrast to RemoveFilter.
            _filtersVM.ClearFilters();
            await _backNavigationVM.NavigateBackAndRefresh(refresh: true, collapse: true);
        }
    }
}

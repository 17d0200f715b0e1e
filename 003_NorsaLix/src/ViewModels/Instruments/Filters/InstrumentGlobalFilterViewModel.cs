/*
 * Backs the global search box. It mirrors the stored search text, writes edits through
 * InstrumentFiltersViewModel, and returns to the previous page with a refresh after applying.
 */
using CommunityToolkit.Mvvm.Input;
using NorsaLix.ViewModels.Navigation;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Filters
{
    using CommunityToolkit.Mvvm.ComponentModel;

    public partial class InstrumentGlobalFilterViewModel : BaseViewModel
    {
        private readonly InstrumentFiltersViewModel _filtersVM;
        private readonly InstrumentsBackNavigationViewModel _backNavigationVM;

        [ObservableProperty]
        private string search;

        public InstrumentGlobalFilterViewModel(
            InstrumentFiltersViewModel filtersVM,
            InstrumentsBackNavigationViewModel backNavigationVM)
        {
            _filtersVM = filtersVM;
            _backNavigationVM = backNavigationVM;
            Init();
        }

        public void Init()
        {
            Search = _filtersVM.GetGlobalFilter();
            // Keeps Search in step when the text changes elsewhere, for example when ClearFilters
            // sets it to null.
            _filtersVM.GlobalFilterChanged += UpdateSearchFilter;
        }

        [RelayCommand]
        public async Task ApplySearchFilter()
        {
            await SetSearchFilter(Search);
            await _backNavigationVM.NavigateBackAndRefresh(refresh: true, collapse: true);
        }

        public async Task SetSearchFilter(string search)
        {
            await _filtersVM.SetGlobalFilter(search);
        }

        [RelayCommand]
        public async Task ClearSearchFilter()
        {
            // Search is set to null before applying, and SetGlobalFilter treats null as a clear,
            // so the stored search is removed rather than overwritten.
            Search = null;
            await ApplySearchFilter();
        }

        private void UpdateSearchFilter(string newValue)
        {
            Search = newValue;
        }
    }
}

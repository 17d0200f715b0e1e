/*
 * Commands that return to the instruments page by an absolute Shell route, with optional refresh
 * and collapse query flags.
 */
using CommunityToolkit.Mvvm.Input;

namespace NorsaLix.ViewModels.Navigation
{
    public partial class InstrumentsBackNavigationViewModel : BaseViewModel
    {
        [RelayCommand]
        public Task NavigateBack()
        {
            return Shell.Current.GoToAsync("///instruments");
        }
        public Task NavigateBackAndRefresh(bool refresh = true, bool collapse = true)
        {
            string? stringRefresh = refresh ? "refresh=true" : null;
            string? stringCollapse = collapse ? "collapse=true" : null;

            // Nulls are dropped before joining. With refresh alone the query is "refresh=true";
            // with both off it is empty and the route ends with a bare "?".
            string query = string.Join("&", new[] { stringRefresh, stringCollapse }.Where(s => s is not null));

            return Shell.Current.GoToAsync("///instruments?" + query);
        }
    }
}

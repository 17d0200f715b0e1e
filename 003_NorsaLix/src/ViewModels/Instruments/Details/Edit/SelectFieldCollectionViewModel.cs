/*
 * Loads pages of strings through a caller-supplied fetch function and passes the current Value as
 * its filter along with the page number and size. Each change of Value starts a Refresh, so the
 * list is reloaded for the new filter text.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace NorsaLix.ViewModels.Instruments.Details.Edit;

public partial class SelectFieldCollectionViewModel : CollectionLoaderViewModel<string>
{
    private readonly Func<string, int, int, Task<IEnumerable<string>>> fetchFunction;
    [ObservableProperty]
    string value;

    public SelectFieldCollectionViewModel(Func<string, int, int, Task<IEnumerable<string>>> fetchFunction)
    {
        this.fetchFunction = fetchFunction;
    }
    
    protected override async Task<IEnumerable<string>> GetItems(int pageNumber, int pageSize)
    {
        return await fetchFunction.Invoke(Value, pageNumber, pageSize);
    }

    partial void OnValueChanged(string value)
    {
        Refresh().ConfigureAwait(false);
    }
}

/*
 * Pages the periodicities of the instrument in the shared navigation parameters. The list reloads
 * when that id changes, and also when the update notifier reports that this instrument changed.
 */
using NorsaLix.Models.Instruments;
using NorsaLix.Models.Navigation;
using NorsaLix.Services.Instruments.Periodicities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details;

public class InstrumentPeriodicitiesViewModel : CollectionLoaderViewModel<Periodicity>
{
    private readonly IPeriodicitiesService _periodicitiesService;
    private readonly InstrumentNavigationParameters _parameters;

    public InstrumentPeriodicitiesViewModel(IPeriodicitiesService periodicitiesService, InstrumentNavigationParameters parameters, InstrumentsUpdateNotifierViewModel updateNotifierVM)
    {
        _periodicitiesService = periodicitiesService;
        _parameters = parameters;

        // The first load starts in the background because the constructor cannot await it.
        RefreshItems();

        _parameters.InstrumentIdChanged += RefreshItems;

        updateNotifierVM.InstrumentsUpdated += OnInstrumentsUpdated;
    }

    private async void RefreshItems()
    {
        await Refresh();
    }

    private async Task OnInstrumentsUpdated(IEnumerable<string> instrumentsIds)
    {
        // A notification for {"A","B"} while the current id is "C" returns here, so no refresh
        // happens.
        if (!instrumentsIds.Contains(_parameters.InstrumentId))
        {
            return;
        }

        await Refresh();
    }

    protected override async Task<IEnumerable<Periodicity>> GetItems(int pageNumber, int pageSize)
    {
        if (string.IsNullOrWhiteSpace(_parameters.InstrumentId))
        {
            // A blank id gives an empty page instead of a service call.
            return new List<Periodicity>();
        }

        return await _periodicitiesService.GetPeriodicitiesByInstrumentId(_parameters.InstrumentId, pageNumber, pageSize);
    }
}

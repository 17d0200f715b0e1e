/*
 * Pages the interventions of the instrument whose id is held in the shared navigation parameters.
 * The list reloads when that id changes, and single items can be dropped locally without
 * refetching.
 */
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Models.Navigation;
using NorsaLix.Services.Instruments.Interventions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments.Details;

public class InstrumentInterventionsViewModel : CollectionLoaderViewModel<Intervention>
{
    private readonly IInterventionsService _interventionsService;
    private readonly InstrumentNavigationParameters _parameters;

    public InstrumentInterventionsViewModel(IInterventionsService interventionsService, InstrumentNavigationParameters parameters)
    {
        _interventionsService = interventionsService;
        _parameters = parameters;

        // The constructor cannot await, so this first refresh runs in the background through the
        // async void wrapper.
        RefreshItems();

        _parameters.InstrumentIdChanged += RefreshItems;
    }

    private async void RefreshItems()
    {
        await Refresh();
    }

    protected override async Task<IEnumerable<Intervention>> GetItems(int pageNumber, int pageSize)
    {
        if (string.IsNullOrWhiteSpace(_parameters.InstrumentId))
        {
            // Without an instrument id the page is empty and the service is not called.
            return new List<Intervention>();
        }

        return await _interventionsService.GetInterventionsByInstrumentId(_parameters.InstrumentId, pageNumber, pageSize);
    }


    public void RemoveInterventionLocally(string interventionId)
    {
        // If no intervention has this id, FirstOrDefault yields null.
        Intervention item = Items.FirstOrDefault(d => d.Id == interventionId);
        Items.Remove(item);
    }

}

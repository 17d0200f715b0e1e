/*
 * Passes the ids of updated instruments to the InstrumentsUpdated subscribers and awaits the task
 * the invocation returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorsaLix.ViewModels.Instruments
{
    public class InstrumentsUpdateNotifierViewModel : BaseViewModel
    {
        public delegate Task InstrumentsUpdatedDelegate(IEnumerable<string> instrumentIds);
        public event InstrumentsUpdatedDelegate InstrumentsUpdated;

        public async Task NotifyInstrumentsUpdated(IEnumerable<string> instrumentsIds)
        {
            // With no subscriber, a completed task is awaited instead.
            await (InstrumentsUpdated?.Invoke(instrumentsIds) ?? Task.CompletedTask);
        }
    }
}

/*
 * Holds the id of the instrument being navigated to and notifies subscribers when it changes,
 * raising the event through the main thread's queue.
 */
using Microsoft.Maui.ApplicationModel;

namespace NorsaLix.Models.Navigation
{
    public class InstrumentNavigationParameters
    {
        public event InstrumentIdChangedDelegate InstrumentIdChanged;
        public delegate void InstrumentIdChangedDelegate();

        private string _instrumentId;
        public string InstrumentId
        {
            get => _instrumentId;
            set
            {
                // string.Equals treats two nulls as equal, so setting the same id again, or null
                // twice, raises nothing.
                if (string.Equals(value, _instrumentId)) return;
                _instrumentId = value;
                // Queued rather than invoked inline, so handlers run after the setter returns and
                // read whatever InstrumentId holds by then.
                MainThread.BeginInvokeOnMainThread(() => InstrumentIdChanged?.Invoke());
            }
        }
    }
}

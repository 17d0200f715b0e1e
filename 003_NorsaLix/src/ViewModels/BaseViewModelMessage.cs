/*
 * Carries a MessageType, set by the constructor but still publicly settable.
 */
using NorsaLix.ViewModels.Connection;

namespace NorsaLix.ViewModels
{
    public class BaseViewModelMessage
    {
        public MessageType Type { get; set; }
        public BaseViewModelMessage(MessageType type)
        {
            Type = type;
        }
    }
}

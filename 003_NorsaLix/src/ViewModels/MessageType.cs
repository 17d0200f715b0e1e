/*
 * Message kinds for the view-model layer; AccessExpired is the only one.
 */
namespace NorsaLix.ViewModels
{
    public enum MessageType
    {
        AccessExpired
    }
}

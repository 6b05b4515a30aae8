/*
 * Handler type that takes one LorritorKeysConsoleNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
    public delegate void LorritorKeysConsoleNotificationEventHandler(LorritorKeysConsoleNotificationEventArg arg);
        
}

/*
 * Handler type that takes one LorritorFeatureKeysConsoleNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
    public delegate void LorritorFeatureKeysConsoleNotificationEventHandler(LorritorFeatureKeysConsoleNotificationEventArg arg);
        
}

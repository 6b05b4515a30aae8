/*
 * Handler type that takes one CallLogNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.CallLog
{
    public delegate void CallLogNotificationEventHandler(CallLogNotificationEventArg arg);    
}

/*
 * Handler type that takes one CallLogStateNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.CallLog
{
    public delegate void CallLogStateNotificationEventHandler(CallLogStateNotificationEventArg arg);    
}

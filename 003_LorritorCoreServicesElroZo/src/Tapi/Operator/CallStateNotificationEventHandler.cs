/*
 * Handler type that takes one CallStateNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.Operator
{
    public delegate void CallStateNotificationEventHandler(CallStateNotificationEventArg arg);
}

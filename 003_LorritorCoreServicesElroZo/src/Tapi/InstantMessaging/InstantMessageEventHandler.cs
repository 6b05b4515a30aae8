/*
 * Handler type that takes one InstantMessageEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging
{
    public delegate void InstantMessageEventHandler(InstantMessageEventArg arg);
}

/*
 * Handler type that takes one CallerIdEventArgs and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public delegate void CallerIdChangedUpdateEventHandler(CallerIdEventArgs callerIdChangedEventArg);
}

/*
 * Handler type that takes one CPEventArgs and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.CallLog
{
    public delegate void CPEventUpdateEventHandler(CPEventArgs cpEventArg);
}

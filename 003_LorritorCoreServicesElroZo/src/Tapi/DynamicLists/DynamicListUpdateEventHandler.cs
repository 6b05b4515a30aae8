/*
 * Handler type that takes one DynamicListEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
    public delegate void DynamicListUpdateEventHandler(DynamicListEventArg arg);
}

/*
 * Handler type that takes one AuthorizedVideoAdapterEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.VideoViewer
{
    public delegate void AuthorizedVideoAdapterEventHandler(AuthorizedVideoAdapterEventArg arg);
}

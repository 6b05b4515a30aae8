/*
 * Handler type that takes one FindMeFollowMeNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    public delegate void FindMeFollowMeNotificationEventHandler(FindMeFollowMeNotificationEventArg arg);
}

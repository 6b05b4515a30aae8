/*
 * Handler type that takes one AccountCodesNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.AccountCodes
{
    public delegate void AccountCodesNotificationEventHandler(AccountCodesNotificationEventArg arg);
}

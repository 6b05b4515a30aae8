/*
 * Handler type that takes one ContactsNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.Contacts
{
    public delegate void ContactsNotificationEventHandler(ContactsNotificationEventArg arg);
}

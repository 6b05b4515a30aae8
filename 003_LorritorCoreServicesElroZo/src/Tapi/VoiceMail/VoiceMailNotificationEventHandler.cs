/*
 * Handler type that takes one VoiceMailNotificationEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    public delegate void VoiceMailNotificationEventHandler(VoiceMailNotificationEventArg arg);    
}

/*
 * Handler type that takes one VoiceMailDownloadEventArg and returns nothing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    public delegate void VoiceMailDownloadEventHandler(VoiceMailDownloadEventArg arg);
}

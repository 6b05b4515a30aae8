/*
 * Static entry point for voicemail actions and events. Message actions such as play, delete and
 * save each send one VMControl passthrough message through ElroZoTapi. Its fields are CMD, VMID
 * with the given message id, and IP carrying the literal token "[LOCALIP]". Saving a wave file,
 * cancelling that save and refreshing the list are passed to ElroZoTapi.CoreTapi. Two static
 * events are raised through the internal Process methods. Because the handler fields are static,
 * every subscriber in the process shares them.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.VoiceMail
{
    public class LorritorVoiceMail
    {
        /// <summary>
        /// Backing delegate for the notification event. It stays null until the first subscriber,
        /// and the Process method checks for that.
        /// </summary>
        private static VoiceMailNotificationEventHandler voiceMailNotificationEvent = null;

        private static VoiceMailDownloadEventHandler voiceMailDownloadEvent = null;

        /// <summary>
        /// Explicit accessors so that the Process methods can walk the backing delegate's
        /// invocation list directly.
        /// </summary>
        public static event VoiceMailNotificationEventHandler VoiceMailNotificationEvent
        {
            add { voiceMailNotificationEvent += value; }
            remove { voiceMailNotificationEvent -= value; }
        }

        public static event VoiceMailDownloadEventHandler VoiceMailDownloadEvent
        {
            add { voiceMailDownloadEvent += value; }
            remove { voiceMailDownloadEvent -= value; }
        }

        /// <summary>
        /// Returns whatever CoreTapi reports for the save; no exception handling here.
        /// </summary>
        public static bool SaveWaveFile(string fileLocation, string msgID) {
            return ElroZoTapi.CoreTapi.SaveWaveFile(fileLocation, msgID);
        }

        public static void CancelSaveWaveFile()
        {
            ElroZoTapi.CoreTapi.CancelSaveWaveFile();
        }

        /// <summary>
        /// The only action here that catches exceptions. A failure is logged with its stack trace
        /// and not rethrown; the other actions let exceptions reach the caller.
        /// </summary>
        public static void Refresh(bool fetch)
        {
            try
            {
                ElroZoTapi.CoreTapi.RefreshVoiceMail(fetch);
            }
            catch (Exception ex)
            {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("RefreshVoiceMail Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public static void Play(string msgID)
        {
            // The array is read as key/value pairs, so the order of the six strings matters.
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] {"CMD", "Play", "VMID", msgID, "IP", "[LOCALIP]"});           
        }

        public static void Stop(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Stop", "VMID", msgID, "IP", "[LOCALIP]" });           
        }

        public static void Pause(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Pause", "VMID", msgID, "IP", "[LOCALIP]" });           
        }

        public static void Rewind(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Rewind", "VMID", msgID, "IP", "[LOCALIP]" });
        }

        public static void FastFwd(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "FastFwd", "VMID", msgID, "IP", "[LOCALIP]" });
        }

        public static void Delete(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Delete", "VMID", msgID, "IP", "[LOCALIP]" });         
        }

        public static void Purge(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Purge", "VMID", msgID, "IP", "[LOCALIP]" });
        }

        public static void Undelete(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Undelete", "VMID", msgID, "IP", "[LOCALIP]" });
        }

        public static void Reply(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Reply", "VMID", msgID, "IP", "[LOCALIP]" });
        }

        public static void Save(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] {"CMD", "Save", "VMID", msgID, "IP", "[LOCALIP]"});
        }

        public static void Callback(string msgID)
        {
            ElroZoTapi.SendJuniperPassthroughMessage(PassthroughMessageType.VMControl,
                new string[] { "CMD", "Callback", "VMID", msgID, "IP", "[LOCALIP]" });
        }

        /// <summary>
        /// Each subscriber's Target is checked separately; handlers owned by a Control run on
        /// that control's thread, others are called directly.
        /// </summary>
        internal static void ProcessVoiceMailDownloadEvent(VoiceMailDownloadEventArg lorritorEventArg)
        {
            // GetInvocationList takes a snapshot, so each subscriber is called separately under
            // its own threading rule. Handlers added or removed during the loop do not change this
            // pass.
            if (voiceMailDownloadEvent != null)
                foreach (VoiceMailDownloadEventHandler subscriber in voiceMailDownloadEvent.GetInvocationList())
                {
                    // The local copy is what the anonymous delegate below captures.
                    VoiceMailDownloadEventHandler handler = subscriber;
                    // A static handler has a null Target and is called directly. IsSubclassOf
                    // matches types derived from Control.
                    if (handler.Target != null && handler.Target.GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                    {
                        // This forces the event to be handled on the thread that created the calling control
                        System.Windows.Forms.Control target = (System.Windows.Forms.Control)handler.Target;
                        Lorritor.Shared.Code.LorritorHelper.UIThread(target, delegate()
                        {
                            handler(lorritorEventArg);
                        });
                    }
                    else
                    {
                        // This is a non-UI thread, let it do its calling directly
                        handler(lorritorEventArg);
                    }
                }
        }

        /// <summary>
        /// Same dispatch rule as the download event: each subscriber decides whether its own
        /// handler is marshalled to a UI thread.
        /// </summary>
        internal static void ProcessVoiceMailNotificationEvent(VoiceMailNotificationEventArg lorritorEventArg)
        {            
            // Nothing is logged or dispatched when there are no subscribers.
            if (voiceMailNotificationEvent != null)
            {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputDebug("Voicemail Notification Event");
                foreach (VoiceMailNotificationEventHandler subscriber in voiceMailNotificationEvent.GetInvocationList())
                {
                    VoiceMailNotificationEventHandler handler = subscriber;
                    // Uses the same Target test as the download event, so static and non-control
                    // handlers run on the raising thread.
                    if (handler.Target != null && handler.Target.GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                    {
                        // This forces the event to be handled on the thread that created the calling control
                        System.Windows.Forms.Control target = (System.Windows.Forms.Control)handler.Target;
                        // The handler is captured before dispatch, so it is still called even if
                        // removed from the event before the delegate runs.
                        Lorritor.Shared.Code.LorritorHelper.UIThread(target, delegate()
                        {
                            handler(lorritorEventArg);
                        });
                    }
                    else
                    {
                        // This is a non-UI thread, let it do its calling directly
                        handler(lorritorEventArg);
                    }
                }
            }
        }
    }
}

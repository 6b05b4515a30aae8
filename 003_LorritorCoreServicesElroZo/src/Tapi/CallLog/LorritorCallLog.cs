using System;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi.CallLog
{
    //
    // LorritorCallLog - This class contains all the functionality necessary to trigger call log 
    // calls to the Exchange Server and will receive the call log. If the API cannot make
    // a connect with the Exchange Server it will also query Call Manager for the calls.
    // 
	public class LorritorCallLog
	{
		#region Event Handling
		/// <summary>
		/// LorritorCallLog.CallLogNotificationEventHandler	 
		/// This event handler sets up a delegate for the event registration.
		/// </summary>
		public static event CallLogNotificationEventHandler CallLogNotificationEvent = null;

        /// <summary>
        /// LorritorCallLog.CallLogStateNotificationEventHandler	 
        /// This event handler sets up a delegate for the event registration.
        /// </summary>
        public static event CallLogStateNotificationEventHandler CallLogStateNotificationEvent = null;

        /// <summary>
        /// LorritorCallLog.CPEventUpdateEventHandler	 
        /// This event handler sets up a delegate for the event registration.
        /// </summary>
        public static event CPEventUpdateEventHandler CPEventUpdateEvent = null;
		#endregion

		#region Public methods

		/// <summary>
		/// Refresh 
		/// triggers a call to refresh the call log. This function attempts to contact the 
		/// Exchange  Server to request history, if that fails it will request the Call 
		/// Manager call log, the call estimates are also provided by the Call Manager.
		/// </summary>
		public static void Refresh()
		{
			// Failures are logged and not rethrown, so callers get no error and no return value. A
			// failed refresh shows up only in the log.
			try
			{
				ElroZoTapi.CoreTapi.RefreshCallLog();
			}
			catch (Exception e)
			{
				Log.OutputError("RefreshCallLog Failed " + e.Message + " - " + e.StackTrace);
			}
		}

		/// <summary>
		/// DeleteEntry 
		/// Deletes a single call log entry. The entry 
		/// is identified by the LorritorCallLogEntry.ID string.
		/// </summary>
		/// <param name="id">id to identify the entry to be deleted</param>
		/// <returns>true if the delete is a success</returns>
		public static bool DeleteEntry(string id)
		{
			// False is returned both when the core call reports failure and when it throws, so a
			// false result cannot tell the two apart.
			bool bRet = false;

			try
			{
				bRet = ElroZoTapi.CoreTapi.DeleteCallLogEntry(id);  
			}
			catch (Exception e)
			{
				Log.OutputError("DeleteCallLogEntry Failed " + e.Message + " - " + e.StackTrace);
			}
			return bRet;
		}

		/// <summary>
		/// DeleteAllEntries 
		/// Deletes all call log entries from both Exchange database and the Network Service Processor 
		/// call log.
		/// </summary>
		/// <returns>true if the delete is a success</returns>
		public static bool DeleteAllEntries()
		{
			// As in DeleteEntry, false covers both a reported failure and an exception that was
			// logged here.
			bool bRet = false;

			try
			{
				bRet = ElroZoTapi.CoreTapi.DeleteAllCallLogEntries();
			}
			catch (Exception e)
			{
				Log.OutputError("DeleteAllEntries Failed " + e.Message + " - " + e.StackTrace);
			}
			return bRet;
		}
		#endregion

		#region Notify methods
		/// <summary>
		/// ProcessCallLogNotificationEvent 
		/// The results for the RefreshCallLog() call and it is an event so the screen that 
		/// triggered it can get the results.
		/// </summary>
		/// <param name="lorritorEventArg"></param>
		/// <returns></returns>
		internal static bool ProcessCallLogNotificationEvent(CallLogNotificationEventArg lorritorEventArg)
		{
			bool ret = false;
			// With no subscribers nothing is raised and false is returned.
			if (CallLogNotificationEvent != null)
			{
				Log.OutputDebug("Call Log Notification Event");
				// Target is the instance behind the last handler in the invocation list. If that
				// subscriber derives from Control, every subscriber runs on that control's thread.
				// IsSubclassOf is false for an object whose exact type is Control, so such a
				// subscriber is called on the calling thread.
				if (ElroZoTapi.LastTarget(CallLogNotificationEvent).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
				{
					System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(CallLogNotificationEvent);
                    Shared.Code.LorritorHelper.UIThread(ctrl, () =>
                        {
						    CallLogNotificationEvent(lorritorEventArg);
						    // ret is set inside the delegate, so it is true only if UIThread has
						    // run the delegate by the time it returns.
						    ret = true;
                        });
				}
				else
				{
					CallLogNotificationEvent(lorritorEventArg);
					ret = true;
				}
			}
			return ret;

		}

		/// <summary>
		/// MpxNotify 
		/// Multiplexor received a message that needs to be passed to the session manager
		/// </summary>
		internal static void MpxNotify(VspMessage vspMessage)
		{
			// Only CpState and CpEvent messages are handled here. Any other message type is
			// ignored.
			if (vspMessage.CompareMsgTypes(PassthroughMessageType.CpState))
            {
				if (CallLogStateNotificationEvent != null)
				{
					Log.OutputDebug("MpxNotify Notification Event");
					// The argument is built only when someone has subscribed. Nothing is raised if
					// it fails to parse.
					CallLogStateNotificationEventArg voiceMailStateNotificationEventArg = new CallLogStateNotificationEventArg();
					if (voiceMailStateNotificationEventArg.InitializeMessage(vspMessage))
					{
						// Same marshalling rule as ProcessCallLogNotificationEvent: only the last
						// subscriber's Target decides the thread.
						if (ElroZoTapi.LastTarget(CallLogStateNotificationEvent).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
						{
							System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(CallLogStateNotificationEvent);
                            Shared.Code.LorritorHelper.UIThread(ctrl, () =>
                                {
							        CallLogStateNotificationEvent(voiceMailStateNotificationEventArg);
                                });
						}
						else
						{
							CallLogStateNotificationEvent(voiceMailStateNotificationEventArg);
						}
					}
				}
			}
            else if (vspMessage.CompareMsgTypes(PassthroughMessageType.CpEvent))
            {
                if (CPEventUpdateEvent != null)
                {
                    Log.OutputDebug("CP Event State");
                    CPEventArgs cpEventArgs = new CPEventArgs();
                    if (cpEventArgs.InitializeMessage(vspMessage))
                    {
                        if (ElroZoTapi.LastTarget(CPEventUpdateEvent).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                        {
                            System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(CPEventUpdateEvent);
                            Shared.Code.LorritorHelper.UIThread(ctrl, () =>
                                {
                                    CPEventUpdateEvent(cpEventArgs);
                                });
                        }
                        else
                        {
                            CPEventUpdateEvent(cpEventArgs);
                        }
                    }
                }
            }


		}
		#endregion
    }

    /// <summary>
    /// Message id and event kind parsed from a CpEvent message.
    /// </summary>
    [Serializable]
    public class CPEventArgs : LorritorEventArgs
    {
        /// <summary>
        /// InitializeMessage 
        /// This method takes the message string passed and populates the objects properties. 
        /// Parsing of the message properties is managed internally.
        /// </summary>
        /// <param name="vspMessage">The incomming VsMessage object.</param>
        /// <returns>True if we were able to succesfully initalize the message.</returns>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            bool ret = false;
            string strEventType = vspMessage.GetMessageValue("EVENT");
            // messageID is stored even when the method then returns false because EVENT is
            // missing.
            messageID = vspMessage.GetMessageValue("VM_MSG_ID");
            // Both VM_MSG_ID and EVENT must be non-empty. Otherwise the event type stays as it was
            // and false is returned.
            if (!String.IsNullOrEmpty(messageID) && !String.IsNullOrEmpty(strEventType))
            {
                // Matching ignores case, e.g. "savedAsNew" gives SavedAsNew. PLAYED maps to
                // PlayedStart and ENDOFPLAY to PlayedEnd.
                if (strEventType.ToUpper().CompareTo("DELETED") == 0)
                {
                    cpEventType = CpEventType.Deleted;
                }
                else if (strEventType.ToUpper().CompareTo("PURGED") == 0)
                {
                    cpEventType = CpEventType.Purged;
                }
                else if (strEventType.ToUpper().CompareTo("SAVED") == 0)
                {
                    cpEventType = CpEventType.Saved;
                }
                else if (strEventType.ToUpper().CompareTo("SAVEDASNEW") == 0)
                {
                    cpEventType = CpEventType.SavedAsNew;
                }
                else if (strEventType.ToUpper().CompareTo("PLAYED") == 0)
                {
                    cpEventType = CpEventType.PlayedStart;
                }
                else if (strEventType.ToUpper().CompareTo("ENDOFPLAY") == 0)
                {
                    cpEventType = CpEventType.PlayedEnd;
                }
                else
                {
                    // Unrecognised text is still a success, with the type set to Unknown.
                    cpEventType = CpEventType.Unknown;
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// CPEventType
        /// This is the telephone event type returned by the server.
        /// </summary>
        public CpEventType CPEventType
        {
            get { return cpEventType; }
            set { cpEventType = value; }
        }

        /// <summary>
        /// MessageID
        /// This is the message id returned by the server.
        /// </summary>
        public string MessageID
        {
            get { return messageID; }
            set { messageID = value; }
        }

        private CpEventType cpEventType = CpEventType.Unknown;
        private string messageID = "";
    }

    [Serializable]
    public class CallLogStateNotificationEventArg : LorritorEventArgs
    {
        /// <summary>
        /// InitializeMessage 
        /// This method takes the message string passed and populates the objects properties. 
        /// Parsing of the message properties is managed internally.
        /// </summary>
        /// <param name="vspMessage">The incomming VsMessage object.</param>
        /// <returns>True if we were able to succesfully initalize the message.</returns>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            bool ret = false;
            int eventNum = 0;

            string stateMsg = vspMessage.GetMessageValue("STATE");
            // msgID is kept even if STATE does not parse.
            msgID = vspMessage.GetMessageValue("VM_MSG_ID");
            Log.OutputDebug("CallLogStateNotificationEventArg Value - " + stateMsg);
            // STATE must be an integer. Empty or non-numeric text returns false and leaves CPState
            // as Unknown. Any integer is cast, so a number without a named LorritorCPState member
            // still passes, e.g. "99" gives (LorritorCPState)99.
            if (Int32.TryParse(stateMsg, out eventNum))
            {
                cpState = (LorritorCPState)eventNum;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// MsgID 
        /// This is the message id of the notification.
        /// </summary>
        public string	MsgID
        {
            get { return msgID; }
            set { msgID = value; }
        }

        /// <summary>
        /// CPState
        /// This is the call logs notification event type.
        /// </summary>
        public LorritorCPState	CPState
        {
            get { return cpState; }
            set { cpState = value; }
        }
        
        private string	msgID = "";
        private LorritorCPState cpState = LorritorCPState.Unknown;
    }

    [Serializable]
    public class CallLogNotificationEventArg : LorritorEventArgs
    {
        /// <summary>
        /// InitializeMessage 
        /// This method takes the message string passed and populates the objects properties. 
        /// Parsing of the message properties is managed internally.
        /// </summary>
        /// <param name="vspMessage">The incomming VsMessage object.</param>
        /// <returns>True if we were able to succesfully initalize the message.</returns>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            // Reads nothing from the message and always succeeds. CallLogList stays null until the
            // sender sets it.
            return true;
        }

        /// <summary>
        /// CallLogList 
        /// This is the list of call log entries.
        /// </summary>
        public LorritorCallLogList CallLogList
        {
            get { return callLogList; }
            set { callLogList = value; }
        }
        private LorritorCallLogList callLogList = null;
    }
}

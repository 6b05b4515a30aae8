/*
 * Exposes operator-console commands and one call-state event as static members. Each command sends
 * a passthrough message through ElroZoTapi whose payload is a flat array of alternating key and
 * value strings, such as "CALL_ID", id, "LINE", line. ProcessCallStateNotificationEvent raises the
 * event, and moves to the UI thread through LorritorHelper.UIThread when the last subscriber's
 * target derives from Control. Subscriptions change through a compare-exchange loop, so concurrent
 * adds and removes do not overwrite each other.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;
using System.Windows.Forms;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi.Operator
{
	public class LorritorOperator
	{
		/// <summary>
		/// Shared invocation list for all subscribers; null while nobody is subscribed.
		/// </summary>
		private static CallStateNotificationEventHandler callStateNotificationEvent = null;

		public static void SetForceOperatorConsoleActive(bool forceOpConsoleActive)
		{
			ElroZoTapi.CoreTapi.SetForceOpConsoleActive(forceOpConsoleActive);
		}

		public static bool GetForceOperatorConsoleActive()
		{
			return ElroZoTapi.CoreTapi.GetForceOpConsoleActive();
		}

		public static void Transfer(string coLine, string callID, string number)
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.OperatorTransfer,new string[] {"CALL_ID",callID,"LINE",coLine,"NUM",number});
		}

		public static void PutInQueue(string coLine, string callID)
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.OperatorPutInQueue,new string[] {"CALL_ID",callID,"LINE",coLine});
		}

		public static void AnswerCallID(string coLine, string callID)
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.OperatorAnswerCallID,new string[] {"CALL_ID",callID,"LINE",coLine});
		}


		/// <summary>
		/// Both branches send the same message type; only HOLD_TYP differs, "EXCL" for exclusive
		/// and "SYS" otherwise.
		/// </summary>
		public static void Hold(string coLine, string callID, bool exclusiveHold)
		{
			if (exclusiveHold)
			{
				ElroZoTapi.SendPassthroughMessage
					(PassthroughMessageType.OperatorHoldExclHold,new string[6] {"CALL_ID",callID,"LINE",coLine,"HOLD_TYP","EXCL"});
			}
			else
			{
				ElroZoTapi.SendPassthroughMessage
					(PassthroughMessageType.OperatorHoldExclHold,new string[6] {"CALL_ID",callID,"LINE",coLine,"HOLD_TYP","SYS"});
			}
		}

		/// <summary>
		/// Mirrors Hold: the same message type either way, with HOLD_TYP "EXCL" or "SYS".
		/// </summary>
		public static void RetieveHold(string coLine, string callID, bool exclusiveHold)
		{
			if (exclusiveHold)
			{
				ElroZoTapi.SendPassthroughMessage
					(PassthroughMessageType.OperatorRetrieveHold,new string[6] {"CALL_ID",callID,"LINE",coLine,"HOLD_TYP","EXCL"});
			}
			else
			{
				ElroZoTapi.SendPassthroughMessage
					(PassthroughMessageType.OperatorRetrieveHold,new string[6] {"CALL_ID",callID,"LINE",coLine,"HOLD_TYP","SYS"});
			}
		}

		public static void RemoveQueue(string coLine, string callID)
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.OperatorRemoveQueue,new string[] {"CALL_ID",callID,"LINE",coLine});
		}

		public static void InQueueBlindTransfer(string coLine, string callID, string number)
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.OperatorInBlindTransferQueue,new string[] {"CALL_ID",callID,"LINE",coLine,"NUM",number});
		}

		public static void HoldBlindTransfer(string coLine, string callID, string number)
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.OperatorHoldBlindTransfer,new string[] {"CALL_ID",callID,"LINE",coLine,"NUM",number});
		}

		
		internal static void ProcessCallStateNotificationEvent(CallStateNotificationEventArg lorritorEventArg)
		{

			// With no subscribers the notification is dropped without logging.
			if (callStateNotificationEvent != null)
			{
				Log.OutputDebug("Call State Notification");
				// Only the last target is checked, so every subscriber runs on that control's UI
				// thread or all run on the calling thread; a target whose type is exactly Control
				// does not count as a subclass.
				if (ElroZoTapi.LastTarget(callStateNotificationEvent).GetType().IsSubclassOf(typeof(Control)))
				{
					LorritorHelper.UIThread((Control)ElroZoTapi.LastTarget(callStateNotificationEvent), delegate() { callStateNotificationEvent(lorritorEventArg);});
				}
				else
				{
					callStateNotificationEvent(lorritorEventArg);
				}
			}
		}

		/// <summary>
		/// Occurs when an incoming call has changed state event is received.
		/// </summary>
		public static event CallStateNotificationEventHandler CallStateNotificationEvent
		{
			add 
			{
				// Snapshot of the list to build the combined delegate from.
				CallStateNotificationEventHandler tmp = callStateNotificationEvent;
				CallStateNotificationEventHandler comparand;
				
				do 
				{
					comparand = tmp;
					CallStateNotificationEventHandler combined = (CallStateNotificationEventHandler)System.Delegate.Combine(comparand, value);
					// Stores the combined list only if the field still holds the snapshot, and
					// returns what the field held; if another thread changed it meanwhile, the
					// loop retries from that newer value.
					tmp = System.Threading.Interlocked.CompareExchange<CallStateNotificationEventHandler>
						( ref callStateNotificationEvent, combined, comparand);
				}
					while ( (object)tmp != (object)comparand );
			}

			remove 
			{
				CallStateNotificationEventHandler tmp = callStateNotificationEvent;
				CallStateNotificationEventHandler comparand;

				do 
				{
					comparand = tmp;
					// Removing a handler that is not subscribed leaves the list unchanged; the
					// same retry loop as add then stores it.
					CallStateNotificationEventHandler removed = (CallStateNotificationEventHandler)System.Delegate.Remove(comparand, value);
					tmp = System.Threading.Interlocked.CompareExchange<CallStateNotificationEventHandler>
						( ref callStateNotificationEvent, removed, comparand);
				}
					while ( (object)tmp != (object)comparand );
			}
		}
	}

	/// <summary>
	/// Call details passed to CallStateNotificationEvent subscribers.
	/// </summary>
	[Serializable]
	public class CallStateNotificationEventArg : LorritorEventArgs 
	{
		/// <summary>
		/// Starts as Unknown; the string fields start null.
		/// </summary>
		LorritorOperatorCallState operaterCallState = LorritorOperatorCallState.Unknown;
		string callID = null;
		string lineNumber = null;
		string tenantID = null;
		string callOwner = null;
		string department = null;
		string cidNumber;
		string cidName;

		/// <summary>
		/// Returns true without reading the message, so every property keeps its default unless the
		/// creator sets it.
		/// </summary>
		public override Boolean InitializeMessage(VspMessage vspMessage)
		{
			return true;
		}

		public string CallID
		{
			get { return callID; }
			set { callID = value; }
		}

		public string LineNumber
		{
			get { return lineNumber; }
			set { lineNumber = value; }
		}

		public LorritorOperatorCallState OperaterCallState
		{
			get { return operaterCallState; }
			set { operaterCallState = value; }
		}

		public string TenantID
		{
			get { return tenantID; }
			set { tenantID = value; }
		}

		public string CallOwner
		{
			get { return callOwner; }
			set { callOwner = value; }
		}

		public string Department
		{
			get { return department; }
			set { department = value; }
		}

		public string CidNumber
		{
			get { return cidNumber; }
			set { cidNumber = value; }
		}

		public string CidName
		{
			get { return cidName; }
			set { cidName = value; }
		}
	}
}

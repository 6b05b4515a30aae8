using System;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
	/// <summary>
	/// The user's programmable keys: pages of LorritorDSSKey, the phone's pages first, then the
	/// operator console's. The core service keeps them per user (KeyPage, KeyNumber).
	/// </summary>
	[Serializable]
	public class LorritorKeysConsole
	{
		public const int PhonePages = 1;
		public const int OperatorConsolePages = 1;
		public const int KeysPerPage = 12;

		#region LorritorKeysConsoleNotificationEvent
		private static LorritorKeysConsoleNotificationEventHandler m_LorritorKeysConsoleNotificationEventHandler = null;
		public static event LorritorKeysConsoleNotificationEventHandler LorritorKeysConsoleNotificationEvent
		{
			add
			{
				LorritorKeysConsoleNotificationEventHandler startingValue;
				LorritorKeysConsoleNotificationEventHandler newValue;
				// Lock-free add: retry until no other thread changed the delegate between the read
				// and the swap.
				do 
				{ 
					startingValue = m_LorritorKeysConsoleNotificationEventHandler; 
					LorritorKeysConsoleNotificationEventHandler combinedValue = (LorritorKeysConsoleNotificationEventHandler)System.Delegate.Combine(startingValue, value); 
					newValue = System.Threading.Interlocked.CompareExchange(ref m_LorritorKeysConsoleNotificationEventHandler, combinedValue, startingValue); 
				} 
					while (startingValue != newValue);
			}
			remove
			{
				LorritorKeysConsoleNotificationEventHandler startingValue;
				LorritorKeysConsoleNotificationEventHandler newValue;
				// Same retry loop as add, so concurrent unsubscribes are not lost.
				do 
				{ 
					startingValue = m_LorritorKeysConsoleNotificationEventHandler; 
					LorritorKeysConsoleNotificationEventHandler uncombinedValue = (LorritorKeysConsoleNotificationEventHandler)System.Delegate.Remove(startingValue, value); 
					newValue = System.Threading.Interlocked.CompareExchange(ref m_LorritorKeysConsoleNotificationEventHandler, uncombinedValue, startingValue); 
				} while (startingValue != newValue);
			}
		}

		/// <summary>
		/// Returns true only when a subscriber was invoked; with no subscribers the notification is
		/// dropped.
		/// </summary>
		internal static bool ProcessLorritorKeysConsoleNotificationEvent(LorritorKeysConsoleNotificationEventArg lorritorEventArg)
		{
			bool ret = false;
			//send detail to the application
			if(LorritorKeysConsole.m_LorritorKeysConsoleNotificationEventHandler != null)
			{
				Log.OutputDebug("Lorritor Keys Console Notification Event");

				// Only the last subscriber's Target is checked, so one Control subscriber decides
				// whether the whole list runs on its UI thread.
				if(ElroZoTapi.LastTarget(LorritorKeysConsole.m_LorritorKeysConsoleNotificationEventHandler).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
				{
					System.Windows.Forms.Control ctrlTarget = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(LorritorKeysConsole.m_LorritorKeysConsoleNotificationEventHandler);

					// ret is set inside the callback, so the result reflects the call only if
					// UIThread runs it before returning.
					LorritorHelper.UIThread(ctrlTarget, delegate() {
							LorritorKeysConsole.m_LorritorKeysConsoleNotificationEventHandler(lorritorEventArg);
							ret = true;			// we want to do this only if we extracted the subscriber and called it succesfully
					});
				}
				else
				{
					//post the message
					LorritorKeysConsole.m_LorritorKeysConsoleNotificationEventHandler(lorritorEventArg);	
					ret = true;	
				}			
			}
			return ret;
		}
		#endregion
		//list of pages
		[XmlArrayItem("KeysConsolePage",	typeof(LorritorKeysConsolePage))]
		[XmlArray("consolesList")]
		private System.Collections.ArrayList consolesList = new System.Collections.ArrayList();

		public LorritorKeysConsole()
		{
			
		}

		#region static methods
		/// <summary>
		/// Asks the core to reload the console; any error is logged and swallowed.
		/// </summary>
		public static void Refresh()
		{
			try
			{
				ElroZoTapi.CoreTapi.RefreshLorritorKeysConsole();	
			}
			catch(Exception ex)
			{
				Log.OutputError("Refresh Failed "+ex.Message+" - "+ex.StackTrace);
			}
		}

		public static bool UpdateLorritorKeysConsole(LorritorKeysConsole lorritorKeysConsole)
		{
			bool ret = false;
			try
			{
				ElroZoTapi.CoreTapi.UpdateLorritorKeysConsole(lorritorKeysConsole);
				ret = true;
			}
			catch(Exception ex)
			{
				Log.OutputError("UpdateLorritorKeysConsole Failed "+ex.Message+" - "+ex.StackTrace);
			}
			return ret;
		}

		#endregion

		#region public methods
		/// <summary>
		/// Builds the empty pages and keys.
		/// </summary>
		public void Initialize()
		{
			consolesList.Clear();
			for (int page = 0; page < PhonePages + OperatorConsolePages; page++)
			{
				LorritorKeysConsolePage keysConsolePage = new LorritorKeysConsolePage();
				keysConsolePage.OperatorConsole = page >= PhonePages;
				for (int key = 0; key < KeysPerPage; key++)
				{
					keysConsolePage.LorritorKeysList.Add(new LorritorDSSKey());
				}
				consolesList.Add(keysConsolePage);
			}
		}
		#endregion

		#region public properties

		public System.Collections.ArrayList LorritorConsolesList
		{
			get{ return consolesList;	}
			set{ consolesList = value;	}
		}
		#endregion


	}

	/// <summary>
	/// One page of programmable keys.
	/// </summary>
	[Serializable]
	public class LorritorKeysConsolePage
	{
		[XmlArrayItem("DSSKey",	typeof(LorritorDSSKey))]
		[XmlArray("keysList")]
		private System.Collections.ArrayList keysList = new System.Collections.ArrayList();
		private bool operatorConsole = false;

		public System.Collections.ArrayList LorritorKeysList
		{
			get{ return keysList;	}
			set{ keysList = value;	}
		}

		public bool OperatorConsole
		{
			get{ return operatorConsole;	}
			set{ operatorConsole = value;	}
		}
	}

	/// <summary>
	/// Carries the console to subscribers.
	/// </summary>
	[Serializable]
	public class LorritorKeysConsoleNotificationEventArg : LorritorEventArgs
	{
		private LorritorKeysConsole lorritorKeysConsole = null;
		public override bool InitializeMessage(VspMessage vspMessage)
		{
			return true;
		}
		
		public LorritorKeysConsole LorritorKeysConsole
		{
			get { return this.lorritorKeysConsole; }
			set { this.lorritorKeysConsole = value; }
		}
	}
}

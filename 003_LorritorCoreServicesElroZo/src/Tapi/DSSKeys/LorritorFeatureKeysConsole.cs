/*
 * Publishes feature-key console updates through a static event and forwards refresh and update
 * requests to ElroZoTapi.CoreTapi, logging and swallowing any exception. Applications subscribe to
 * LorritorFeatureKeysConsoleNotificationEvent. Code in the assembly then calls
 * ProcessLorritorFeatureKeysConsoleNotificationEvent with an event arg carrying a console
 * instance, and the handlers run through the UI helper or directly on the calling thread. An
 * instance holds the console's button list.
 */
using System;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
	public delegate void LorritorFeatureKeysConsoleNotificationEventHandler(LorritorFeatureKeysConsoleNotificationEventArg eFeatureKeysConsoleEventArgs);

	[Serializable]
	public class LorritorFeatureKeysConsole
	{
		#region LorritorFeatureKeysConsoleNotificationEvent
		/// <summary>
		/// Static backing delegate shared by all instances; null when nobody is subscribed.
		/// </summary>
		private static LorritorFeatureKeysConsoleNotificationEventHandler m_LorritorFeatureKeysConsoleNotificationEventHandler = null;
		public static event LorritorFeatureKeysConsoleNotificationEventHandler LorritorFeatureKeysConsoleNotificationEvent
		{
			add
			{
				// Compare-and-swap retry loop: the combined list is installed only if no other
				// thread replaced the field since the snapshot; otherwise the loop repeats with
				// the newer value.
				LorritorFeatureKeysConsoleNotificationEventHandler startingValue;
				LorritorFeatureKeysConsoleNotificationEventHandler newValue;
				do 
				{ 
					startingValue = m_LorritorFeatureKeysConsoleNotificationEventHandler; 
					LorritorFeatureKeysConsoleNotificationEventHandler combinedValue = (LorritorFeatureKeysConsoleNotificationEventHandler)System.Delegate.Combine(startingValue, value); 
					newValue = System.Threading.Interlocked.CompareExchange(ref m_LorritorFeatureKeysConsoleNotificationEventHandler, combinedValue, startingValue); 
				} 
					while (startingValue != newValue);
			}
			remove
			{
				// Mirror of the add loop using Delegate.Remove; removing a handler that is not
				// subscribed leaves the list unchanged.
				LorritorFeatureKeysConsoleNotificationEventHandler startingValue;
				LorritorFeatureKeysConsoleNotificationEventHandler newValue;
				do 
				{ 
					startingValue = m_LorritorFeatureKeysConsoleNotificationEventHandler; 
					LorritorFeatureKeysConsoleNotificationEventHandler uncombinedValue = (LorritorFeatureKeysConsoleNotificationEventHandler)System.Delegate.Remove(startingValue, value); 
					newValue = System.Threading.Interlocked.CompareExchange(ref m_LorritorFeatureKeysConsoleNotificationEventHandler, uncombinedValue, startingValue); 
				} while (startingValue != newValue);
			}
		}

		/// <summary>
		/// Returns false without logging when there are no subscribers; otherwise it invokes the
		/// full handler list once.
		/// </summary>
		internal static bool ProcessLorritorFeatureKeysConsoleNotificationEvent(LorritorFeatureKeysConsoleNotificationEventArg lorritorEventArg)
		{
			bool ret = false;
			//send detail to the application
			if(LorritorFeatureKeysConsole.m_LorritorFeatureKeysConsoleNotificationEventHandler != null)
			{
				Log.OutputDebug("Lorritor Feature Keys Console Codes Notification Event");

				// Only the last subscriber's Target is checked, so one Control subscriber decides
				// whether the whole list runs on its UI thread.
				if(ElroZoTapi.LastTarget(LorritorFeatureKeysConsole.m_LorritorFeatureKeysConsoleNotificationEventHandler).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
				{
					System.Windows.Forms.Control ctrlTarget = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(LorritorFeatureKeysConsole.m_LorritorFeatureKeysConsoleNotificationEventHandler);

					LorritorHelper.UIThread(ctrlTarget, delegate() {
							LorritorFeatureKeysConsole.m_LorritorFeatureKeysConsoleNotificationEventHandler(lorritorEventArg);
							ret = true;			// we want to do this only if we extracted the subscriber and called it succesfully
					});
				}
				else
				{
					//post the message
					LorritorFeatureKeysConsole.m_LorritorFeatureKeysConsoleNotificationEventHandler(lorritorEventArg);	
					// On this path ret is set only after every handler returns; a throwing handler
					// skips it and the exception reaches the caller.
					ret = true;	
				}			
			}
			return ret;
		}
		#endregion
		//list of buttons
		[XmlArrayItem("FeatureKeyColor",	typeof(LorritorFeatureKeyColor))]
		[XmlArray("buttonList")]
		private System.Collections.ArrayList buttonList = new System.Collections.ArrayList();

		public LorritorFeatureKeysConsole()
		{
			
		}

		#region static methods
		/// <summary>
		/// Reload request to the core service; any exception is logged and swallowed.
		/// </summary>
		public static void Refresh()
		{
			try
			{
				ElroZoTapi.CoreTapi.RefreshLorritorFeatureKeysConsole();	
			}
			catch(Exception ex)
			{
				Log.OutputError("Refresh Failed "+ex.Message+" - "+ex.StackTrace);
			}
		}

		/// <summary>
		/// Returns true when the update succeeds; failures are only logged.
		/// </summary>
		public static bool UpdateLorritorFeatureKeysConsole(LorritorFeatureKeysConsole lorritorFeatureKeysConsole)
		{
			bool ret = false;
			try
			{
				// Success here means only that this call did not throw.
				ElroZoTapi.CoreTapi.UpdateLorritorFeatureKeysConsole(lorritorFeatureKeysConsole);			
				ret = true;
			}
			catch(Exception ex)
			{
				Log.OutputError("UpdateLorritorFeatureKeysConsole Failed "+ex.Message+" - "+ex.StackTrace);
			}
			return ret;
		}

		#endregion

		#region public methods
		public void Initialize()
		{
		
		}
		#endregion

		#region public properties

		public System.Collections.ArrayList ButtonList
		{
			get{ return buttonList;	}
			set{ buttonList = value;	}
		}
		#endregion


	}

	[Serializable]
	public class LorritorFeatureKeysConsoleNotificationEventArg : LorritorEventArgs
	{
		private LorritorFeatureKeysConsole lorritorFeatureKeysConsole = null;
		/// <summary>
		/// Always succeeds without reading the message; callers set the console through the
		/// property.
		/// </summary>
		public override bool InitializeMessage(VspMessage vspMessage)
		{
			return true;
		}
		public LorritorFeatureKeysConsoleNotificationEventArg()
		{

		}
		
		public LorritorFeatureKeysConsole LorritorFeatureKeysConsole
		{
			get { return this.lorritorFeatureKeysConsole; }
			set { this.lorritorFeatureKeysConsole = value; }
		}
	}
}

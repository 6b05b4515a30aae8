/*
 * Holds a contact set (a string-keyed dictionary of contact rows, a list of quick call list IDs
 * and a list type) and exposes static entry points that forward contact operations to
 * ElroZoTapi.CoreTapi. A static event lets applications subscribe to contact notifications. Code
 * inside the assembly raises it through ProcessContactNotificationEvent, passing a
 * ContactsNotificationEventArg that carries a LorritorContacts instance. Each static wrapper
 * catches and logs any exception, so a caller sees failure only as a false return or not at all.
 */
using System;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;
using System.Collections;
using System.Collections.Generic;

namespace Lorritor.CoreServices.ElroZo.Tapi.Contacts
{
	public delegate void ContactsNotificationEventHandler(ContactsNotificationEventArg eContactsEventArgs);

	[Serializable]
	public class LorritorContacts
	{
		#region ContactsNotificationEvent
		/// <summary>
		/// Backing multicast delegate shared by all instances; null means no subscribers. The add
		/// and remove accessors below are its only writers, and the raise method reads it directly.
		/// </summary>
		private static ContactsNotificationEventHandler m_ContactsNotificationEventHandler = null;
		public static event ContactsNotificationEventHandler ContactsNotificationEvent
		{
			add
			{
				// Lock-free subscribe: take a snapshot, build the combined list, and install it
				// only if the field still holds the snapshot. If another thread changed the field
				// in between, CompareExchange returns that newer value, the comparison fails and
				// the loop retries, so no concurrent subscription is lost.
				ContactsNotificationEventHandler startingValue;
				ContactsNotificationEventHandler newValue;
				do 
				{ 
					startingValue = m_ContactsNotificationEventHandler; 
					ContactsNotificationEventHandler combinedValue = (ContactsNotificationEventHandler)System.Delegate.Combine(startingValue, value); 
					newValue = System.Threading.Interlocked.CompareExchange(ref m_ContactsNotificationEventHandler, combinedValue, startingValue); 
				} 
					while (startingValue != newValue);
			}
			remove
			{
				// Same retry loop for unsubscribe; Delegate.Remove yields null once the last
				// handler is gone, which makes the raise method report no subscribers.
				ContactsNotificationEventHandler startingValue;
				ContactsNotificationEventHandler newValue;
				do 
				{ 
					startingValue = m_ContactsNotificationEventHandler; 
					ContactsNotificationEventHandler uncombinedValue = (ContactsNotificationEventHandler)System.Delegate.Remove(startingValue, value); 
					newValue = System.Threading.Interlocked.CompareExchange(ref m_ContactsNotificationEventHandler, uncombinedValue, startingValue); 
				} while (startingValue != newValue);
			}
		}

		/// <summary>
		/// Invokes the whole handler list and returns true once the handlers were called; with no
		/// subscribers it logs nothing and returns false.
		/// </summary>
		internal static bool ProcessContactNotificationEvent(ContactsNotificationEventArg lorritorEventArg)
		{
			bool ret = false;
			//send detail to the application
			if(LorritorContacts.m_ContactsNotificationEventHandler != null)
			{
				Log.OutputDebug("Contacts Notification Event");

				// A static method subscriber, with no target, is called on the calling thread.
				if(ElroZoTapi.LastTarget(LorritorContacts.m_ContactsNotificationEventHandler).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
				{
					// When the last subscriber's target is a Control, the whole invocation list is
					// handed to LorritorHelper.UIThread with that control. Because ret is captured
					// and set inside the anonymous delegate, it is true only if that delegate has
					// run by the time UIThread returns.
					System.Windows.Forms.Control ctrlTarget = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(LorritorContacts.m_ContactsNotificationEventHandler);

					LorritorHelper.UIThread(ctrlTarget, delegate() {
							LorritorContacts.m_ContactsNotificationEventHandler(lorritorEventArg);
							ret = true;	
					});
				}
				else
				{
					//post the message
					LorritorContacts.m_ContactsNotificationEventHandler(lorritorEventArg);	
					// This path runs every handler on the current thread; an exception from a
					// handler reaches the caller before ret is set.
					ret = true;	
				}			
			}
			return ret;
		}
		#endregion

		Dictionary<string,LorritorContactRow> contactDictionary = new Dictionary<string,LorritorContactRow>();	//source of contacts (may or may not includes an LorritorContacts object)
		ArrayList qcl = new ArrayList();	//this contain a collection of ID's of quick call list entries identical to the contactDictionary

		/// <summary>
		/// New instances default to the user list unless ContactsListType is set.
		/// </summary>
		LorritorContactsListType	contactsListType = LorritorContactsListType.User;

		//default constructor
		public LorritorContacts()
		{
		}

		#region public static methods
		/// <summary>
		/// Asks the core service to reload contacts; an exception is logged with message and stack
		/// trace and swallowed, so the caller gets no failure signal.
		/// </summary>
		public static void Refresh()
		{
			try
			{
				ElroZoTapi.CoreTapi.RefreshContacts();	
			}
			catch(Exception ex)
			{
				Log.OutputError("RefreshContacts Failed "+ex.Message+" - "+ex.StackTrace);
			}
		}

		/// <summary>
		/// Returns true when the update call succeeds; errors are only logged.
		/// </summary>
		public static bool UpdateContacts(LorritorContacts contacts, bool saveToDatabase, bool waitUntilComplete)
		{
			bool ret = false;
			try
			{
				ElroZoTapi.CoreTapi.UpdateContacts(contacts, saveToDatabase, waitUntilComplete);			
				ret = true;
			}
			catch(Exception ex)
			{
				Log.OutputError("UpdateContacts Failed "+ex.Message+" - "+ex.StackTrace);
			}
			return ret;
		}

		public static bool PrepareContactsForSync(ref string errorMessage)
		{
			bool ret = false;
			try
			{
				// The core call decides the result and can fill errorMessage; if it throws, the
				// method returns false and the failure appears only in the log.
				ret = ElroZoTapi.CoreTapi.PrepareContactsForSync(ref errorMessage);
			}
			catch(Exception ex)
			{
				Log.OutputError("PrepareContactsForSync Failed "+ex.Message+" - "+ex.StackTrace);
			}
			return ret;
		}

		//purge user entries from the contacts database
		public static void PurgeContacts()
		{
			try
			{
				ElroZoTapi.CoreTapi.PurgeContacts();
			}
			catch(Exception ex)
			{
				Log.OutputError("PurgeContacts Failed "+ex.Message+" - "+ex.StackTrace);
			}
		}

		public static void SaveQCLRow(LorritorContacts updatedContacts, string id, bool add)
		{
			try
			{
				ElroZoTapi.CoreTapi.SaveQCLRow(updatedContacts, id, add);
			}
			catch(Exception ex)
			{
				Log.OutputError("SaveQCLRow Failed "+ex.Message+" - "+ex.StackTrace);
			}
		}

		public static void SaveContactRow(LorritorContacts updatedContacts, LorritorContactRow contactRow)
		{
			try
			{
				ElroZoTapi.CoreTapi.SaveContactRow(updatedContacts, contactRow);
			}
			catch(Exception ex)
			{
				Log.OutputError("SaveQCLRow Failed "+ex.Message+" - "+ex.StackTrace);
			}
		}

        public static void RefreshSyncContacts()
        {
            try
            {
                ElroZoTapi.CoreTapi.RefreshSyncContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshSyncContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when the core call succeeds; errors are only logged.
        /// </summary>
        public static bool UpdateSyncContacts()
        {
            bool ret = false;
            try
            {
                ElroZoTapi.CoreTapi.UpdateSyncContacts();
                ret = true;
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateSyncContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return ret;
        }

        public static void RefreshArchiveContacts()
        {
            try
            {
                ElroZoTapi.CoreTapi.RefreshArchiveContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("RefreshArchiveContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the service's result; false when the call fails.
        /// </summary>
        public static bool AddArchiveContacts(LorritorContactRow contact, LorritorContactArchiveState lorritorContactArchiveState)
        {
            bool ret = false;
            try
            {
                // Unlike UpdateContacts, the result comes from the core service, so false can mean
                // either a rejected add or a thrown exception.
                ret = ElroZoTapi.CoreTapi.AddArchiveContacts(contact, lorritorContactArchiveState);
            }
            catch (Exception ex)
            {
                Log.OutputError("AddArchiveContacts Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return ret;
        }

		#endregion

		#region public properties

		/// <summary>
		/// XmlSerializer cannot serialize a Dictionary, so contacts are left out of XML and only
		/// QCL and ContactsListType round-trip.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string,LorritorContactRow> ContactDictionary
		{
			get{ return contactDictionary; }
			set{ contactDictionary = value; }
		}

		/// <summary>
		/// Serialized as a QCL element with one QCLEntry element per string ID; the setter replaces
		/// the list reference rather than copying entries.
		/// </summary>
		[XmlArrayItem("QCLEntry",	typeof(string))]
		[XmlArray("QCL")]
		public ArrayList QCL
		{
			get{ return qcl; }
			set{ qcl = value; }
		}

		public LorritorContactsListType ContactsListType
		{
			get{ return contactsListType; }
			set{ contactsListType = value; }
		}

		#endregion
	}

	[Serializable]
	public class ContactsNotificationEventArg : LorritorEventArgs
	{
		private LorritorContacts contacts = null;
		/// <summary>
		/// Always reports success without reading the message; the payload is supplied through the
		/// Contacts property.
		/// </summary>
		public override bool InitializeMessage(VspMessage vspMessage)
		{
			return true;
		}
		public ContactsNotificationEventArg()
		{

		}
		
		public LorritorContacts Contacts
		{
			get { return this.contacts; }
			set { this.contacts = value; }
		}
	}

}

/*
 * Keeps instant-messaging state in static fields: contacts keyed by extension, pictures keyed by
 * id, and the local profile with its picture. Every send method builds a flat array of alternating
 * keys and values and passes it to ElroZoTapi.SendTextMessageData, with MSG_TYP naming the kind
 * and TEXTIP the target's address. Most messages carry the local profile's extension, name, quote
 * and numeric state, so Myself must be set before they run. ISerializable writes both static
 * collections plus instance preferences. The deserialization constructor clears and refills those
 * statics, so building an instance from saved data replaces the shared state for every caller.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging
{
    public delegate void InstantMessageEventHandler(InstantMessageEventArg lorritorEventArg);
    public delegate void RefreshInstantMessagePictureHandler(EventArgs lorritorEventArg);
    [Serializable()]
    public class LorritorInstantMessaging: ISerializable
    {
        #region events
        /// <summary>
        /// Raised only through ProcessInstantMessageNotificationEvent, which may marshal the call
        /// onto a UI thread.
        /// </summary>
        static public event InstantMessageEventHandler InstantMessageEvent;
        static public event RefreshInstantMessagePictureHandler RefreshInstantMessagePictureEvent;
        #endregion

        #region fields

        /// <summary>
        /// The local user's own row, held apart from the contact dictionary; several methods
        /// compare its ExtNumber with contacts to special-case or skip it.
        /// </summary>
        static LorritorInstantMessagingContactRow myself = null;
        static ContactPicture myPicture = null;

        /// <summary>
        /// Keys are each contact's ExtNumber when loaded from saved data, and
        /// GetExtInstantMessagingStatus relies on that for its keyed lookup; ContactList hands out
        /// this live dictionary itself.
        /// </summary>
        static Dictionary<string, LorritorInstantMessagingContactRow> contactList = new Dictionary<string, LorritorInstantMessagingContactRow>();
        /// <summary>
        /// Keys are ContactPicture.Id, both when loaded and when GetContactPicture adds an entry.
        /// </summary>
        static Dictionary<string, ContactPicture> contactPictureList = new Dictionary<string, ContactPicture>();
        static List<string> quotes;
        /// <summary>
        /// These flags and preferences are per instance, while quotes and myQuotes are static and
        /// so are shared by all instances even where exposed as instance properties.
        /// </summary>
        bool hasProfile = false;
        bool hasPicture = false;
        bool showPic = true;
        bool showOffline = true;
        string saveDir = "";
        bool playSound = true;
        /// <summary>
        /// Serialization and deserialization index entries 0 to 3 directly, so this array must keep
        /// at least four entries.
        /// </summary>
        static string[] myQuotes = { "Available", "Busy", "Quiet Time", "Idle" };
        bool sendAfterSelect = false;
        static bool instantMessagingEnabled = true;
        #endregion

        #region public interface
        /// <summary>
        /// Needs toContact.IpEndPoint and Myself to be non-null; the state travels as the enum's
        /// integer value.
        /// </summary>
        public static void SendInvite(LorritorInstantMessagingContactRow toContact)
        {
            ElroZoTapi.SendTextMessageData(new string[] { "MSG_TYP", "INVITE", "TEXTIP", toContact.IpEndPoint.Address.ToString(),
                "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString() });
        }

        /// <summary>
        /// Carries the same fields as an invite, but MSG_TYP is REPLY and a RESPOND value gives the
        /// answer; DeclineInvite differs only in that text.
        /// </summary>
        public static void AcceptInvite(LorritorInstantMessagingContactRow toContact)
        {
            ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "REPLY","TEXTIP", toContact.IpEndPoint.Address.ToString(),
                "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString(), "RESPOND", "Accept Invitation" });
        }

        public static void DeclineInvite(LorritorInstantMessagingContactRow toContact)
        {
            ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "REPLY","TEXTIP", toContact.IpEndPoint.Address.ToString(),
                "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString(), "RESPOND", "Decline Invitation" });
        }

        /// <summary>
        /// Longer text is cut to its first 200 characters; for example, a 250-character message
        /// sends characters 0 to 199 and drops the last 50.
        /// </summary>
        public static void SendTextMessage(LorritorInstantMessagingContactRow toContact, string message)
        {
            if (message.Length > 200)
            {
                message = message.Substring(0, 200);
            }

            ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "MSG","TEXTIP", toContact.IpEndPoint.Address.ToString(),
                "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString(), "MSG", message });

        }

        /// <summary>
        /// Scans linearly and stops at the first ExtNumber match; it returns an empty string when
        /// nothing matches or the match has no endpoint.
        /// </summary>
        public static string GetIPAddressForExtension(string ext)
        {
            string ip = "";

            foreach (LorritorInstantMessagingContactRow c in ContactList.Values)
            {
                if (ext == c.ExtNumber)
                {
                    if (c.IpEndPoint != null)
                    {
                        ip = c.IpEndPoint.Address.ToString();
                    }
                    break;
                }
            }

            return ip;
        }

        /// <summary>
        /// Looks up the id first. On a miss, an id equal to Myself.ExtNumber returns MyPicture,
        /// possibly null, without changing the list. Any other id gets a new ContactPicture stored
        /// under it only when addIfNeeded is true; otherwise the result is null.
        /// </summary>
        public static ContactPicture GetContactPicture(string id, bool addIfNeeded)
        {
            ContactPicture contactPicture = null;
            if (!contactPictureList.TryGetValue(id, out contactPicture))
            {
                contactPicture = null;
            }

            if (contactPicture == null)
            {
                if (Myself != null && id == Myself.ExtNumber)
                {
                    if (MyPicture != null)
                    {
                        contactPicture = MyPicture;
                    }
                }
                else if (addIfNeeded)
                {
                    contactPicture = new ContactPicture();
                    contactPicture.Id = id;
                    contactPictureList.Add(id, contactPicture);
                }
            }
            return contactPicture;
        }

        /// <summary>
        /// Removing an id that is not present changes nothing.
        /// </summary>
        public static bool RemoveContactPicture(string id)
        {
            bool ret = false;
            ContactPicture pic = null;
            if (contactPictureList.TryGetValue(id, out pic))
            {
                contactPictureList.Remove(id);
            }

            return ret;

        }

        /// <summary>
        /// Checks in order: the local profile's own state, then a listed contact's state. A known
        /// but unlisted contact reports NotListed only if it has an endpoint; an unknown extension
        /// stays Unknown. Exceptions are logged rather than thrown.
        /// </summary>
        public static LorritorInstantMessagingContactState GetExtInstantMessagingStatus(string ext)
        {
            LorritorInstantMessagingContactRow c = null;
            LorritorInstantMessagingContactState state = LorritorInstantMessagingContactState.Unknown; ;
            try
            {
                if (Myself != null && Myself.ExtNumber == ext)
                {
                    state = Myself.State;
                }
                else if (ContactList.TryGetValue(ext, out c))
                {
                    if (c.InMyContacts)
                    {
                        state = c.State;
                    }
                    else if (c.IpEndPoint != null)
                    {
                        state = LorritorInstantMessagingContactState.NotListed;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log.OutputError(e.Message + " - " + e.StackTrace);
            }
            return state;
        }

        /// <summary>
        /// Returns a row only if it has an endpoint, which every send method dereferences; the scan
        /// still stops at the first ExtNumber match even when that row has none.
        /// </summary>
        public static LorritorInstantMessagingContactRow FindContact(string ext)
        {
            LorritorInstantMessagingContactRow c = null;

            foreach (LorritorInstantMessagingContactRow row in ContactList.Values)
            {
                if (ext == row.ExtNumber)
                {
                    if (row.IpEndPoint != null)
                    {
                        c = row;
                    }
                    break;
                }
            }

            return c;
        }

        /// <summary>
        /// Sends one segment of photo data tagged with its sequence number and the total count, so
        /// a receiver can order and count the pieces; unlike the other messages it omits NAME,
        /// QUOTE and STATE.
        /// </summary>
        public static void SendPhotoSegment(LorritorInstantMessagingContactRow toContact, string segment, int seq, int totalCnt)
        {
            ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "PHOTO", "TEXTIP", toContact.IpEndPoint.Address.ToString(),
                "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "PHOTOSEQ", seq.ToString(), "PHOTOCNT", totalCnt.ToString(), "PHOTODATA", segment });
        }



        /// <summary>
        /// Sends an INFO to the local profile's own endpoint first, never flagged as a photo
        /// change, and then to toContact.
        /// </summary>
        public static void SendStatus(LorritorInstantMessagingContactRow toContact, bool photoChanged)
        {
            SendMyStatus(Myself, false);
            SendMyStatus(toContact, photoChanged);
        }

        /// <summary>
        /// Covers every row, listed or not; rows without an endpoint are skipped inside
        /// SendMyStatus.
        /// </summary>
        private static void SendStatusAll(bool photoChanged)
        {
            SendMyStatus(Myself, false);

            foreach (LorritorInstantMessagingContactRow c in ContactList.Values)
            {
                SendMyStatus(c, photoChanged);
            }
        }

        /// <summary>
        /// Like SendStatusAll, but only rows marked InMyContacts receive the status.
        /// </summary>
        public static void SendStatusContacts(bool photoChanged)
        {
            SendMyStatus(Myself, false);

            foreach (LorritorInstantMessagingContactRow c in ContactList.Values)
            {
                if (c.InMyContacts)
                {
                    SendMyStatus(c, photoChanged);
                }
            }
        }

        /// <summary>
        /// Switches the profile to Idle with quote "Idle" for the duration of the broadcast,
        /// because SendMyStatus reads Myself, then restores the previous state and quote; the local
        /// extension is excluded from the recipients.
        /// </summary>
        private static void UpdateStatusOnCloseAll()
        {
            LorritorInstantMessagingContactState lastState = Myself.State;
            string lastQuote = Myself.Quote;

            Myself.State = LorritorInstantMessagingContactState.Idle;
            Myself.Quote = LorritorInstantMessagingContactState.Idle.ToString();

            foreach (LorritorInstantMessagingContactRow c in ContactList.Values)
            {
                if (c.ExtNumber != Myself.ExtNumber)
                {
                    SendMyStatus(c, false);
                }
            }

            Myself.State = lastState;
            Myself.Quote = lastQuote;
        }

        /// <summary>
        /// Same temporary Idle broadcast, limited to rows marked InMyContacts.
        /// </summary>
        public static void UpdateStatusOnCloseContacts()
        {
            LorritorInstantMessagingContactState lastState = Myself.State;
            string lastQuote = Myself.Quote;

            Myself.State = LorritorInstantMessagingContactState.Idle;
            Myself.Quote = LorritorInstantMessagingContactState.Idle.ToString();

            foreach (LorritorInstantMessagingContactRow c in ContactList.Values)
            {
                if (c.ExtNumber != Myself.ExtNumber && c.InMyContacts)
                {
                    SendMyStatus(c, false);
                }
            }

            Myself.State = lastState;
            Myself.Quote = lastQuote;
        }

        /// <summary>
        /// Sends a QUERY and, when withPhoto is true, a second QPHOTO message to the same contact;
        /// QueryPhoto sends only the second.
        /// </summary>
        public static void RequestStatus(LorritorInstantMessagingContactRow fromContact, bool withPhoto)
        {
            ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "QUERY","TEXTIP", fromContact.IpEndPoint.Address.ToString(),
                "EXT", fromContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString() });

            if (withPhoto)
            {
                ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "QPHOTO","TEXTIP", fromContact.IpEndPoint.Address.ToString(),
                    "EXT", fromContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString() });
            }
        }

        public static void QueryPhoto(LorritorInstantMessagingContactRow toContact)
        {
            ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "QPHOTO","TEXTIP", toContact.IpEndPoint.Address.ToString(),
                "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString() });
        }
        #endregion

        #region Interface Members
        /// <summary>
        /// Writes each collection as a count followed by indexed keys, so the constructor can loop
        /// by count; for example, three contacts give NumofBuddy 3 and keys Buddy0, Buddy1, Buddy2.
        /// The optional profile and picture sit behind HasProfile and HasPicture flags. Any
        /// exception is logged and swallowed, which can leave only part of the data written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("NumofBuddy", contactList.Count);
                string entry = "";
                int i = 0;
                foreach (LorritorInstantMessagingContactRow contact in contactList.Values)
                {
                    entry = "Buddy" + i;
                    info.AddValue(entry, contact);
                    i++;
                }

                info.AddValue("NumofPictures", contactPictureList.Count);
                int k = 0;
                foreach (ContactPicture pic in contactPictureList.Values)
                {
                    entry = "Picture" + k;
                    info.AddValue(entry, pic);
                    k++;
                }

                info.AddValue("HasProfile", (Myself == null) ? false : true);
                if (Myself != null)
                {
                    info.AddValue("Myself", Myself);
                }

                info.AddValue("HasPicture", (MyPicture == null) ? false : true);
                if (MyPicture != null)
                {
                    info.AddValue("MyPicture", MyPicture);
                }

                info.AddValue("ShowPic", showPic);
                info.AddValue("ShowOffline", showOffline);
                info.AddValue("SaveDir", saveDir);
                info.AddValue("PlaySound", playSound);
                // This can store a null list; the deserialization constructor turns a null back
                // into an empty list.
                info.AddValue("Quotes", quotes);
                info.AddValue("SendAfterSelect", sendAfterSelect);

                info.AddValue("MyQuotes0", myQuotes[0]);
                info.AddValue("MyQuotes1", myQuotes[1]);
                info.AddValue("MyQuotes2", myQuotes[2]);
                info.AddValue("MyQuotes3", myQuotes[3]);
            }
            catch (Exception e)
            {
                Logging.Log.OutputError("Serialize error. Configuration is not saved. " + e.Message + " - " + e.StackTrace);
            }
        }

        #endregion

        #region public static event handler
        /// <summary>
        /// Only the first subscriber's target decides the thread. If it is a WinForms Control, the
        /// whole multicast event runs through LorritorHelper.UIThread on that control; otherwise it
        /// runs on the caller's thread.
        /// </summary>
        internal static void ProcessInstantMessageNotificationEvent(InstantMessageEventArg lorritorEventArg)
        {
            if (InstantMessageEvent != null)
            {
                Logging.Log.OutputDebug("Instant Message Notification Event");
                if (InstantMessageEvent.GetInvocationList()[0].Target.GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                {
                    Shared.Code.LorritorHelper.UIThread((System.Windows.Forms.Control)InstantMessageEvent.GetInvocationList()[0].Target, delegate { InstantMessageEvent(lorritorEventArg); });
                }
                else
                {
                    InstantMessageEvent(lorritorEventArg);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the shared dictionary itself, so changes made by callers alter the static
        /// contact list.
        /// </summary>
        public static Dictionary<string, LorritorInstantMessagingContactRow> ContactList
        {
            get { return contactList; }
        }

        /// <summary>
        /// Instance accessor over a static field, so setting it on one instance changes it for all.
        /// </summary>
        public List<string> Quotes
        {
            get { return quotes; }
            set { quotes = value; }
        }

        public bool HasProfile
        {
            get { return hasProfile; }
            set { hasProfile = value; }
        }

        public string SaveDir
        {
            get { return saveDir; }
            set { saveDir = value; }
        }

        public bool PlaySound
        {
            get { return playSound; }
            set { playSound = value; }
        }

        public bool SendAfterSelect
        {
            get { return sendAfterSelect; }
            set { sendAfterSelect = value; }
        }

        public bool ShowPic
        {
            get { return showPic; }
            set { showPic = value; }
        }

        public static string[] MyQuotes
        {
            get { return LorritorInstantMessaging.myQuotes; }
            set { LorritorInstantMessaging.myQuotes = value; }
        }

        public bool ShowOffline
        {
            get { return showOffline; }
            set { showOffline = value; }
        }

        /// <summary>
        /// Static and freely settable; deserialization overwrites it only when the saved data has
        /// HasProfile true.
        /// </summary>
        public static LorritorInstantMessagingContactRow Myself
        {
            get { return myself; }
            set { myself = value; }
        }

        public static ContactPicture MyPicture
        {
            get { return myPicture; }
            set { myPicture = value; }
        }

        [XmlIgnore]
        public static bool InstantMessagingEnabled
        {
            set { instantMessagingEnabled = value; }
            get { return instantMessagingEnabled; }
        }
        #endregion

        #region Constructors and destructors
        public LorritorInstantMessaging()
        {
        }

        /// <summary>
        /// Rebuilds the shared static state from saved data. Every loaded contact starts Idle with
        /// quote "Idle", whatever was saved. NumofPictures, HasPicture and the MyQuotes entries are
        /// read in their own try blocks, so data lacking them still loads the rest. A missing
        /// required key, such as ShowPic, ends the outer try with a log entry: fields already read
        /// are applied, and later ones keep their defaults.
        /// </summary>
        public LorritorInstantMessaging(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                int numOfContacts = (int)(info.GetValue("NumofBuddy", typeof(int)));
                // Clearing first keeps a second deserialization from colliding with earlier keys,
                // since Dictionary.Add throws on a duplicate key.
                contactList.Clear();
                for (int i = 0; i < numOfContacts; i++)
                {
                    LorritorInstantMessagingContactRow contact =  (LorritorInstantMessagingContactRow)(info.GetValue("Buddy" + i, typeof(LorritorInstantMessagingContactRow)));
                    contact.State = LorritorInstantMessagingContactState.Idle;
                    contact.Quote = LorritorInstantMessagingContactState.Idle.ToString();
                    // A duplicate ExtNumber in the saved data makes Add throw; the outer catch
                    // logs it, and the remaining contacts and all later settings go unread.
                    contactList.Add(contact.ExtNumber, contact);
                }

                int numOfPictures = 0;

                try
                {
                    numOfPictures = (int)(info.GetValue("NumofPictures", typeof(int)));
                }
                catch (Exception e)
                {
                    Logging.Log.OutputError("Missing Num of Pictures. " + e.Message + " - " + e.StackTrace);
                }

                contactPictureList.Clear();
                for (int i = 0; i < numOfPictures; i++)
                {
                    ContactPicture pic = (ContactPicture)(info.GetValue("Picture" + i, typeof(ContactPicture)));
                    // A duplicate picture Id throws the same way and stops loading.
                    contactPictureList.Add(pic.Id, pic);
                }

                hasProfile = (bool)(info.GetValue("HasProfile", typeof(bool)));
                // When HasProfile is false, myself keeps whatever static value it already had
                // instead of being reset to null.
                if (hasProfile)
                {
                    myself = (LorritorInstantMessagingContactRow)(info.GetValue("Myself", typeof(LorritorInstantMessagingContactRow)));
                }
                // Reset before the optional read so that data without this key counts as having no
                // picture; as with myself, a false flag leaves myPicture unchanged.
                hasPicture = false;

                try
                {
                    hasPicture = (bool)(info.GetValue("HasPicture", typeof(bool)));
                }
                catch (Exception e)
                {
                    Logging.Log.OutputError("Missing hasPicture. " + e.Message + " - " + e.StackTrace);
                }
                if (hasPicture)
                {
                    myPicture = (ContactPicture)(info.GetValue("MyPicture", typeof(ContactPicture)));
                }
                showPic = (bool)(info.GetValue("ShowPic", typeof(bool)));


                showOffline = (bool)(info.GetValue("ShowOffline", typeof(bool)));
                saveDir = (string)(info.GetValue("SaveDir", typeof(string)));
                playSound = (bool)(info.GetValue("PlaySound", typeof(bool)));

                quotes = (List<string>)(info.GetValue("Quotes", typeof(List<string>)));
                if (quotes == null)
                {
                    quotes = new List<string>();
                }

                sendAfterSelect = (bool)(info.GetValue("SendAfterSelect", typeof(bool)));
                // Overwrites the static array in place; a failure partway leaves the earlier
                // entries replaced and the later ones at their previous values.
                try
                {
                    myQuotes[0] = (string)(info.GetValue("MyQuotes0", typeof(string)));
                    myQuotes[1] = (string)(info.GetValue("MyQuotes1", typeof(string)));
                    myQuotes[2] = (string)(info.GetValue("MyQuotes2", typeof(string)));
                    myQuotes[3] = (string)(info.GetValue("MyQuotes3", typeof(string)));
                }
                catch (Exception e)
                {
                    Logging.Log.OutputError("Missing my quotes. " + e.Message + " - " + e.StackTrace);
                }
            }
            catch (Exception e)
            {
                Logging.Log.OutputError("Deserialize error. Object can not be retrieved. " + e.Message + " - " + e.StackTrace);
            }
        }

        #endregion

        #region private

        #region static refresh picture event
        /// <summary>
        /// Raises the event with empty EventArgs on the calling thread, without the UI marshalling
        /// used for instant message notifications.
        /// </summary>
        public static void RefreshInstantMessagePicture() 
        {
            if (RefreshInstantMessagePictureEvent != null)
            {
                RefreshInstantMessagePictureEvent(new EventArgs());
            }
        }
        #endregion

        #region send the status to contact
        /// <summary>
        /// Contacts without an endpoint are silently skipped; when photoChanged is true, the
        /// otherwise identical INFO message gains a CHANGED PHOTO pair.
        /// </summary>
        private static void SendMyStatus(LorritorInstantMessagingContactRow toContact, bool photoChanged)
        {
            if (toContact.IpEndPoint != null)
            {
                if (!photoChanged)
                {
                    ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "INFO","TEXTIP", toContact.IpEndPoint.Address.ToString(),
                        "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote,"STATE", ((int)Myself.State).ToString()});
                }
                else
                {
                    ElroZoTapi.SendTextMessageData(new string[] {"MSG_TYP", "INFO","TEXTIP", toContact.IpEndPoint.Address.ToString(),
                        "EXT", toContact.ExtNumber, "ORIG", Myself.ExtNumber, "NAME", Myself.Name, "QUOTE", Myself.Quote, "STATE", ((int)Myself.State).ToString(), "CHANGED", "PHOTO" });
                }
            }

        }
        #endregion


        #endregion
    }
}

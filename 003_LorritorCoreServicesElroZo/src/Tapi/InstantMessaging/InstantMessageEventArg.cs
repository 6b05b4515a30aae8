/*
 * Turns one VspMessage into an instant-messaging event by reading its MSG_TYP field in
 * InitializeMessage and copying the matching named values into the fields below. INFO, INVITE,
 * QUERY, REPLY, MSG and QPHOTO first share one block that reads the contact fields, and a second
 * if/else chain then sets the event type and the fields specific to each type. PHOTO skips the
 * shared block and reads its own values. The properties only expose those fields; they are not
 * checked against the message type.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging
{
    [Serializable()]
    public class InstantMessageEventArg : LorritorEventArgs
    {
        #region Attributes
        private string extNumber = "";
        private string origNumber = "";
        private string ipAddress = "";
        /// <summary>
        /// Stays Unknown until InitializeMessage sees a recognised MSG_TYP.
        /// </summary>
        private LorritorInstantMessagingEventType messageType = LorritorInstantMessagingEventType.Unknown;
        private string name = "";
        private string quote = "";
        private LorritorInstantMessagingContactState state = LorritorInstantMessagingContactState.Idle;
        private bool changedPhoto = false;
        private string respond = "";
        private bool acceptedInvite = false;
        private string message="";
        private string photoData="";
        private int photoSeq=0;
        private int photoSegmentCount = 0;
        #endregion
        public InstantMessageEventArg() : base() { }
        
        /// <summary>
        /// Returns false only when MSG_TYP matches none of the seven known types. TEXTIP is copied
        /// into IpAddress before the type is checked, so an unknown message still sets it.
        /// </summary>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            string myMessageType = vspMessage.GetMessageValue("MSG_TYP");
            IpAddress = vspMessage.GetMessageValue("TEXTIP");
            bool returnValue = true;


            // Only these six types read EXT, ORIG, NAME, QUOTE, STATE and CHANGED. A PHOTO message
            // reads EXT and ORIG further down, and Name, Quote and State keep their previous
            // values.
            if (myMessageType == "INFO" || myMessageType == "INVITE" || myMessageType == "QUERY" || myMessageType == "REPLY" || myMessageType == "MSG" || myMessageType == "QPHOTO")
            {
                 extNumber = vspMessage.GetMessageValue("EXT");
                origNumber = vspMessage.GetMessageValue("ORIG");
                name = vspMessage.GetMessageValue("NAME");
                quote = vspMessage.GetMessageValue("QUOTE");
                // STATE must parse as an integer or int.Parse throws. The number is cast to the
                // enum without a range check, so a value with no matching member is still stored.
                state = (LorritorInstantMessagingContactState) int.Parse(vspMessage.GetMessageValue("STATE"));
                string changed = vspMessage.GetMessageValue("CHANGED");
                // Only the exact text PHOTO sets the flag; any other CHANGED value, including an
                // empty one, clears it.
                if (changed == "PHOTO")
                {
                    changedPhoto = true;
                }
                else changedPhoto = false;
                
            }
            if (myMessageType == "INFO")
            {
                messageType = LorritorInstantMessagingEventType.Info;
                
                
            }
            else if (myMessageType == "INVITE")
            {
                messageType = LorritorInstantMessagingEventType.Invite;
                
            }
            else if (myMessageType == "QPHOTO")
            {
                messageType = LorritorInstantMessagingEventType.QueryPhoto;
                
            }
            else if (myMessageType == "PHOTO")
            {
                messageType = LorritorInstantMessagingEventType.Photo;
                extNumber = vspMessage.GetMessageValue("EXT");
                origNumber = vspMessage.GetMessageValue("ORIG");
                photoData = vspMessage.GetMessageValue("PHOTODATA");
                string seq = vspMessage.GetMessageValue("PHOTOSEQ");
                photoSeq = 0;
                // A missing or non-numeric PHOTOSEQ leaves 0. For example, "3" gives 3 and "x"
                // gives 0.
                if (!int.TryParse(seq, out photoSeq))
                {
                    photoSeq = 0;
                }
                string segText = vspMessage.GetMessageValue("PHOTOCNT");
                photoSegmentCount = 0;

                // PHOTOCNT is handled the same way: "12" gives 12 and an empty value gives 0.
                if (!int.TryParse(segText, out photoSegmentCount))
                {
                    photoSegmentCount = 0;
                }
            }
            else if (myMessageType == "QUERY")
            {
                messageType = LorritorInstantMessagingEventType.Query;
                
            }
            else if (myMessageType == "REPLY")
            {
                messageType = LorritorInstantMessagingEventType.Reply;
                respond = vspMessage.GetMessageValue("RESPOND");
                // The match is exact and case-sensitive. "Accept Invitation" sets the flag, while
                // "accept invitation" or "Decline" clears it.
                if (respond == "Accept Invitation")
                {
                    acceptedInvite = true;
                }
                else
                {
                    acceptedInvite = false;
                }


            }
            else if (myMessageType == "MSG")
            {
                // The text comes from the MSG field and is stored only for MSG messages; other
                // types leave Message unchanged.
                message = vspMessage.GetMessageValue("MSG");
                messageType = LorritorInstantMessagingEventType.Message;
   
            }
            else
            {
                // The caller sees false. Fields set earlier in this call, such as IpAddress, keep
                // the values they were given.
                messageType = LorritorInstantMessagingEventType.Unknown;
                returnValue = false;

            }
            return returnValue;
        }
        public LorritorInstantMessagingEventType MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }
        public string ExtNumber
        {
            get { return extNumber; }
            set { extNumber = value; }
        }
        public string OrigNumber
        {
            get { return origNumber; }
            set { origNumber = value; }
        }
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        public string Respond
        {
            get { return respond; }
            set { respond = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        } 
        public string Quote
        {
            get { return quote; }
            set { quote = value; }
        } 
        public bool AcceptedInvite
        {
            get { return acceptedInvite; }
            set { acceptedInvite = value; }
        }
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }
        public LorritorInstantMessagingContactState State
        {
            get { return state; }
            set { state = value; }
        }
        public bool ChangedPhoto
        {
            get { return changedPhoto; }
            set { changedPhoto = value; }
        }
        /// <summary>
        /// Holds the PHOTODATA text of a PHOTO message. PhotoSeq and PhotoSegmentCount are read
        /// alongside it in the same branch.
        /// </summary>
        public string PhotoData
        {
            get { return photoData; }
            set { photoData = value; }
        }
        public int PhotoSeq
        {
            get { return photoSeq; }
            set { photoSeq = value; }
        }
        public int PhotoSegmentCount
        {
            get { return photoSegmentCount; }
            set { photoSegmentCount = value; }
        }
    }
}

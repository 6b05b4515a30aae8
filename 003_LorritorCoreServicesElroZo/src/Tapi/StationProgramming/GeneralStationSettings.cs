/*
 * Holds one station's general settings as on/off flags, a reminder number and a reminder type,
 * with a static Refresh that asks the server for them through a FUNC 3 UserProgrammingRequest
 * passthrough message. Clone copies every field into a new object. Each public property carries
 * XmlIgnore and the fields are private, so XmlSerializer writes none of these settings.
 */
using System;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
	/// <summary>
	/// Holds the single station settings
	/// </summary>
	[Serializable]
	public class GeneralStationSettings : StationProgrammingBase
	{
        /// <summary>
        /// Method that can be used to send a request to the server
        /// to refresh these settings
        /// </summary>
        public static void Refresh()
        {
            // This call only sends the request; no existing settings object is changed by it.
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest, new string[] { "FUNC", "3" });
        }

		/// <summary>
		/// Clone this object
		/// </summary>
		/// <returns>an identical object</returns>
		public override object Clone()
		{
            // All eight fields are copied. reminderType is read from the field directly and the
            // rest through properties that read the same fields. A field added later must be added
            // here too, or the clone keeps that field's default.
            return new GeneralStationSettings()
            {
                CallWaiting = CallWaiting,
                BackAnnounce = BackAnnounce,
                GreetingReminder = GreetingReminder,
                Headset = Headset,
                OutsideDTPref = OutsideDTPref,
                HandsFree = HandsFree,
                MessageMon = MessageMon,
                reminderType = reminderType
            };
		}

		#region Members
        bool callWaiting = false;
        bool backAnnounce = false;
        int greetingReminder = 0;
        /// <summary>
        /// Starts as Disabled. Nothing in this class ties it to greetingReminder, so the two are
        /// set independently.
        /// </summary>
        LorritorPersonalGreetingReminderType reminderType = LorritorPersonalGreetingReminderType.Disabled;
        bool headset = false;
        bool outsideDTPref = false;
        bool handsFree = false;
        bool messageMon = false;
		#endregion // End of Members

		#region Properties
		[XmlIgnore]
        public bool CallWaiting
		{
            get { return callWaiting; }
            set { callWaiting = value; }
		}

		[XmlIgnore]
        public bool BackAnnounce
		{
            get { return backAnnounce; }
            set { backAnnounce = value; }
		}

		[XmlIgnore]
        public int GreetingReminder
		{
            get { return greetingReminder; }
            set { greetingReminder = value; }
		}

		[XmlIgnore]
		public bool Headset
		{
			get{ return headset;}
			set{ headset = value;}
		}

		[XmlIgnore]
		public bool OutsideDTPref
		{
			get{ return outsideDTPref;}
			set{outsideDTPref = value;}
		}

		[XmlIgnore]
		public bool HandsFree
		{
			get{ return handsFree;}
			set{ handsFree = value;}
		}

		[XmlIgnore]
		public bool MessageMon
		{
			get{ return messageMon;}
			set{ messageMon = value;}
		}

		
		[XmlIgnore]
		public LorritorPersonalGreetingReminderType ReminderType
		{
			get{ return reminderType;}
			set{ reminderType = value;}
		}

		#endregion // End of Properties
	}
}

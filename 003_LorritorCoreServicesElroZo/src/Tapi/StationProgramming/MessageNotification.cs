/*
 * Holds the station's message-notification settings and asks the switch for them. Refresh only
 * sends the FUNC 6 request; nothing here reads the reply, and the values are set from outside
 * through the properties. The thirteen fields start as None, false or empty strings. Clone copies
 * each of them into a new instance, so a caller can edit the copy and keep the original as it was.
 */
using System;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
	/// <summary>
	/// How the station is told of new messages: delivery option, phone and pager, twinning and
	/// unified-messaging email (FUNC 6).
	/// </summary>
	[Serializable]
	public class MessageNotification : StationProgrammingBase
	{
		public MessageNotification()
		{
		}

		/// <summary>
		/// Sends a UserProgrammingRequest passthrough with FUNC 6; the reply comes back as a
		/// StationProgrammingEvent.
		/// </summary>
		public static void Refresh()
		{
			// The parameters go out as name, value pairs in one flat array, so "FUNC" is followed
			// by its value "6". The method returns once the message is handed on and does not wait
			// for the reply.
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest,
				new string[] { "FUNC", "6" });
		}

		/// <summary>
		/// Makes a copy of the object
		/// </summary>
		/// <returns>cloned object</returns>
		public override object Clone()
		{
			// All thirteen fields are copied one by one. They are enums, bools or strings, and
			// strings cannot be changed in place, so the copy shares nothing that an edit on
			// either object could alter. A field added to this class stays at its default in
			// clones until it is added here too.
			MessageNotification mn = new MessageNotification();
			mn.messageDelieveryOption = messageDelieveryOption;
			mn.urgentMessagesOnly = urgentMessagesOnly;
			mn.notificationPhone = notificationPhone;
			mn.notificationPager = notificationPager;
			mn.twinningEnabled = twinningEnabled;
			mn.twinningNumber = twinningNumber;
			mn.twinningExtension = twinningExtension;
			mn.useMainEmail = useMainEmail;
			mn.useAlternateEmail = useAlternateEmail;
			mn.mainEmailAddress = mainEmailAddress;
			mn.mainEmailAttachment = mainEmailAttachment;
			mn.alternateEmailAddress = alternateEmailAddress;
			mn.alternateEmailAttachment = alternateEmailAttachment;
			return mn;
		}

		#region Properties

		/// <summary>
		/// XmlIgnore on each property keeps XmlSerializer from writing these values. The
		/// [Serializable] attribute works on fields, so runtime serialization still carries the
		/// private fields below.
		/// </summary>
		LorritorMessageDelieveryOption messageDelieveryOption = LorritorMessageDelieveryOption.None;
		[XmlIgnore]
		public LorritorMessageDelieveryOption MessageDelieveryOption
		{
			set { messageDelieveryOption = value; }
			get { return messageDelieveryOption; }
		}

		bool urgentMessagesOnly = false;
		[XmlIgnore]
		public bool UrgentMessagesOnly
		{
			set { urgentMessagesOnly = value; }
			get { return urgentMessagesOnly; }
		}

		string notificationPhone = "";
		[XmlIgnore]
		public string NotificationPhone
		{
			set { notificationPhone = value; }
			get { return notificationPhone; }
		}

		string notificationPager = "";
		[XmlIgnore]
		public string NotificationPager
		{
			set { notificationPager = value; }
			get { return notificationPager; }
		}

		bool twinningEnabled = false;
		[XmlIgnore]
		public bool TwinningEnabled
		{
			set { twinningEnabled = value; }
			get { return twinningEnabled; }
		}

		string twinningNumber = "";
		[XmlIgnore]
		public string TwinningNumber
		{
			set { twinningNumber = value; }
			get { return twinningNumber; }
		}

		bool twinningExtension = false;
		[XmlIgnore]
		public bool TwinningExtension
		{
			set { twinningExtension = value; }
			get { return twinningExtension; }
		}

		bool useMainEmail = false;
		[XmlIgnore]
		public bool UseMainEmail
		{
			set { useMainEmail = value; }
			get { return useMainEmail; }
		}

		bool useAlternateEmail = false;
		[XmlIgnore]
		public bool UseAlternateEmail
		{
			set { useAlternateEmail = value; }
			get { return useAlternateEmail; }
		}

		string mainEmailAddress = "";
		[XmlIgnore]
		public string MainEmailAddress
		{
			set { mainEmailAddress = value; }
			get { return mainEmailAddress; }
		}

		bool mainEmailAttachment = false;
		[XmlIgnore]
		public bool MainEmailAttachment
		{
			set { mainEmailAttachment = value; }
			get { return mainEmailAttachment; }
		}

		string alternateEmailAddress = "";
		[XmlIgnore]
		public string AlternateEmailAddress
		{
			set { alternateEmailAddress = value; }
			get { return alternateEmailAddress; }
		}

		bool alternateEmailAttachment = false;
		[XmlIgnore]
		public bool AlternateEmailAttachment
		{
			set { alternateEmailAttachment = value; }
			get { return alternateEmailAttachment; }
		}
		#endregion Properties

	}
}

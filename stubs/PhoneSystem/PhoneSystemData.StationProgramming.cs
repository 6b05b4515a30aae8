// The station-programming part of the phone-system stand-in's state (see
// PhoneSystemStandIn.StationProgramming.cs): each extension's user programming, as the switch keeps it
// and answers with it (FUNC 1-7, 73 and the keys of the phone and its consoles). The greetings
// (FUNC 1: DefaultGreeting, Greeting1-3) and the password (FUNC 5) are in PhoneSystemData.cs.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemData
	{
		// how long playing a personal greeting lasts when no one stops it
		public int GreetingSeconds = 5;
	}

	public partial class StandInExtension
	{
		// the start response's UNIFIED_MSG: the station has the unified-messaging e-mail settings
		[XmlAttribute] public bool UnifiedMessaging = false;

		// FUNC 3, general settings: the greeting reminder is a count of hours, 0 off
		[XmlAttribute] public bool CallWaiting = false;
		[XmlAttribute] public bool BackgroundAnnounce = false;
		[XmlAttribute] public int GreetingReminder = 0;
		[XmlAttribute] public bool Headset = false;
		[XmlAttribute] public bool OutsideDialTone = false;
		[XmlAttribute] public bool HandsFreeAnswer = false;
		[XmlAttribute] public bool MessageMonitor = false;

		// FUNC 4, audibles: ring tone 1-6 (LorritorStationAudibleType), volume 0-5, message ring
		[XmlAttribute] public int RingTone = 1;
		[XmlAttribute] public int RingVolume = 3;
		[XmlAttribute] public bool MessageRing = false;

		// FUNC 5, voice-mail password security level (LorritorPasswordSecurityLevel 1-3)
		[XmlAttribute] public int PasswordSecurityLevel = 1;

		// FUNC 6, message notification: delivery option (LorritorMessageDelieveryOption 0-4), urgent
		// messages only, the numbers called and paged, twinning (a number, "X " before an
		// extension) and the unified-messaging profile (MAIN, ALTERNATE or empty) and e-mails
		[XmlAttribute] public int DeliveryOption = 4;
		[XmlAttribute] public bool UrgentOnly = false;
		[XmlAttribute] public string NotificationPhone = "";
		[XmlAttribute] public string NotificationPager = "";
		[XmlAttribute] public bool Twinning = false;
		[XmlAttribute] public string TwinningNumber = "";
		[XmlAttribute] public string EmailProfile = "";
		[XmlAttribute] public string MainEmail = "";
		[XmlAttribute] public bool MainEmailAttachment = false;
		[XmlAttribute] public string AlternateEmail = "";
		[XmlAttribute] public bool AlternateEmailAttachment = false;

		// FUNC 7, presence: greeting and notification (LorritorNotificationType) on tag in and tag
		// out, call forward on tag out; quiet times Monday-Sunday, "~"-separated, each Normal,
		// Quiet or "hh:mm tt"; the paired cell phone (address 00:00:00:00:00:00 when none)
		[XmlAttribute] public int TagInGreeting = 1;
		[XmlAttribute] public int TagInNotification = 0;
		[XmlAttribute] public int TagOutGreeting = 1;
		[XmlAttribute] public int TagOutNotification = 0;
		[XmlAttribute] public bool TagOutCallForward = false;
		[XmlAttribute] public string CallForwardPhone = "";
		[XmlAttribute] public string QuietStart = "~Normal~Normal~Normal~Normal~Normal~Normal~Normal~";
		[XmlAttribute] public string QuietEnd = "~Normal~Normal~Normal~Normal~Normal~Normal~Normal~";
		[XmlAttribute] public string CellName = "";
		[XmlAttribute] public string CellAddress = "00:00:00:00:00:00";
		[XmlAttribute] public string CellPin = "";
		[XmlAttribute] public bool CellVoiceMailForward = false;
		[XmlAttribute] public bool SharedCellLine = false;
		[XmlAttribute] public bool AutoConnect = false;
		[XmlAttribute] public bool DtmfPlayback = false;
		[XmlAttribute] public int CellRingTone = 1;

		// FUNC 73, find-me/follow-me: five entries "priority~enabled~rings~name~number~voicemail",
		// "~~~~~" when unused
		public List<string> FindMeEntries = new List<string>();

		// FUNC 2 and DSS1-DSS4: the keys of the phone and of its four console panels, in button
		// order; filled with the phone type's count when first asked for
		public List<StandInKey> PhoneKeys = new List<StandInKey>();
		public List<StandInKey> Console1Keys = new List<StandInKey>();
		public List<StandInKey> Console2Keys = new List<StandInKey>();
		public List<StandInKey> Console3Keys = new List<StandInKey>();
		public List<StandInKey> Console4Keys = new List<StandInKey>();

		// run-time state: the personal greeting being recorded or played (0 none)
		[XmlIgnore] public int RecordingGreeting = 0;
		[XmlIgnore] public int PlayingGreeting = 0;
	}

	/// <summary>One programmed key: its code (an extension, a feature code, ...) and its label; blank keys are " ".</summary>
	public class StandInKey
	{
		[XmlAttribute] public string Code = " ";
		[XmlAttribute] public string Name = " ";

		public StandInKey()
		{
		}

		public StandInKey(string code, string name)
		{
			Code = code;
			Name = name;
		}
	}
}

/*
 * Holds one station's presence settings: tag-in and tag-out notification and greeting, call
 * forwarding, two seven-entry quiet arrays, and cell phone pairing details. It also sends the
 * passthrough requests that ask for these settings or change Bluetooth pairing. Refresh asks for
 * user programming function 7. SendBluetoothPairing sends a link or unlink code and then calls
 * Refresh, so the settings are requested again after the change. Clone copies every field declared
 * here into a new instance.
 */
using System;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
	[Serializable]
	public class PresenceManagement : StationProgrammingBase
	{
		public PresenceManagement()
		{
		}

		public static void Refresh()
		{
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest,
				new string[] { "FUNC", "7" });
		}

		public static void SendBluetoothPairing( bool link )
		{
			// Passing true sends DATA "1~" and false sends "2~"; the Refresh that follows asks
			// again for function 7 after the pairing request.
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.BlueToothPairing,
				new string[] { "DATA", link ? "1~" : "2~" });
			Refresh();
		}
			
		public bool IsBluetoothLinked()
		{
			bool isLinked = false;
			// Any address other than 00:00:00:00:00:00 counts as linked; a null cellAddr makes
			// this call throw.
			if (cellAddr.CompareTo("00:00:00:00:00:00") != 0)
			{
				isLinked = true;
			}
			return isLinked;
		}

		/// <summary>
		/// Makes a copy of the object
		/// </summary>
		/// <returns>cloned object</returns>
		public override object Clone()
		{
			// The new instance has its own quiet arrays, so copying the elements keeps the clone's
			// arrays separate from this object's arrays.
			PresenceManagement pm = new PresenceManagement();
			pm.tagInNotificationType = tagInNotificationType;
			pm.tagInGreeting = tagInGreeting;
			pm.tagOutNotificationType = tagOutNotificationType;
			pm.tagOutGreeting = tagOutGreeting;
			pm.tagOutCallForward = tagOutCallForward;
			pm.callForwardPhone = callForwardPhone;

			// Exactly seven slots are copied, which matches the fixed array size set at field
			// initialisation.
			pm.startQuiet[0] = startQuiet[0];
			pm.startQuiet[1] = startQuiet[1];
			pm.startQuiet[2] = startQuiet[2];
			pm.startQuiet[3] = startQuiet[3];
			pm.startQuiet[4] = startQuiet[4];
			pm.startQuiet[5] = startQuiet[5];
			pm.startQuiet[6] = startQuiet[6];

			pm.endQuiet[0] = endQuiet[0];
			pm.endQuiet[1] = endQuiet[1];
			pm.endQuiet[2] = endQuiet[2];
			pm.endQuiet[3] = endQuiet[3];
			pm.endQuiet[4] = endQuiet[4];
			pm.endQuiet[5] = endQuiet[5];
			pm.endQuiet[6] = endQuiet[6];

			pm.name = name;
			pm.Ext = Ext;
			pm.CellName = CellName;
			pm.CellPin = CellPin;
			pm.CellAddr = CellAddr;
			pm.CellVMForward = CellVMForward;
			pm.SharedCellLine = SharedCellLine;
			pm.AutoConnect = AutoConnect;
			pm.DtmfPlayback = DtmfPlayback;
			pm.RingTone = RingTone;

			return pm;
		}

		#region Properties

		LorritorNotificationType tagInNotificationType = LorritorNotificationType.None;
		/// <summary>
		/// XmlIgnore on every property keeps these settings out of XML serialization; the
		/// Serializable attribute still includes the backing fields in binary serialization.
		/// </summary>
		[XmlIgnore]
		public LorritorNotificationType TagInNotificationType
		{
			set { tagInNotificationType = value; }
			get { return tagInNotificationType; }
		}

		/// <summary>
		/// Greetings start at 1 and the notification types start at None.
		/// </summary>
		int tagInGreeting = 1;
		[XmlIgnore]
		public int TagInGreeting
		{
			set { tagInGreeting = value; }
			get { return tagInGreeting; }
		}

		LorritorNotificationType tagOutNotificationType = LorritorNotificationType.None;
		[XmlIgnore]
		public LorritorNotificationType TagOutNotificationType
		{
			set { tagOutNotificationType = value; }
			get { return tagOutNotificationType; }
		}

		int tagOutGreeting = 1;
		[XmlIgnore]
		public int TagOutGreeting
		{
			set { tagOutGreeting = value; }
			get { return tagOutGreeting; }
		}

		bool tagOutCallForward = false;
		[XmlIgnore]
		public bool TagOutCallForward
		{
			set { tagOutCallForward = value; }
			get { return tagOutCallForward; }
		}

		string callForwardPhone = "";
		[XmlIgnore]
		public string CallForwardPhone
		{
			set { callForwardPhone = value; }
			get { return callForwardPhone; }
		}

		/// <summary>
		/// There is no setter, so callers fill the seven entries in place through StartQuiet; each
		/// entry starts as null.
		/// </summary>
		string[] startQuiet = new string[7];
		[XmlIgnore]
		public string[] StartQuiet
		{
			get { return startQuiet; }
		}

		/// <summary>
		/// Like StartQuiet, this is filled in place, and Clone depends on its seven slots.
		/// </summary>
		string[] endQuiet = new string[7];
		[XmlIgnore]
		public string[] EndQuiet
		{
			get { return endQuiet; }
		}

		string name = "";
		[XmlIgnore]
		public string Name
		{
			set { name = value; }
			get { return name; }
		}

		string ext = "";
		[XmlIgnore]
		public string Ext
		{
			set { ext = value; }
			get { return ext; }
		}

		string cellName = "";
		[XmlIgnore]
		public string CellName
		{
			set { cellName = value; }
			get { return cellName; }
		}

		string cellPin = "";
		[XmlIgnore]
		public string CellPin
		{
			set { cellPin = value; }
			get { return cellPin; }
		}

		/// <summary>
		/// IsBluetoothLinked reads this value, so assigning null here makes that method throw.
		/// </summary>
		string cellAddr = "";
		[XmlIgnore]
		public string CellAddr
		{
			set { cellAddr = value; }
			get { return cellAddr; }
		}

		bool cellVMForward = false;
		[XmlIgnore]
		public bool CellVMForward
		{
			set { cellVMForward = value; }
			get { return cellVMForward; }
		}

		bool sharedCellLine = false;
		[XmlIgnore]
		public bool SharedCellLine
		{
			set { sharedCellLine = value; }
			get { return sharedCellLine; }
		}

		bool autoConnect = false;
		[XmlIgnore]
		public bool AutoConnect
		{
			set { autoConnect = value; }
			get { return autoConnect; }
		}

		bool dtmfPlayback = false;
		[XmlIgnore]
		public bool DtmfPlayback
		{
			set { dtmfPlayback = value; }
			get { return dtmfPlayback; }
		}

		LorritorStationAudibleType ringTone = LorritorStationAudibleType.Normal;
		[XmlIgnore]
		public LorritorStationAudibleType RingTone
		{
			set { ringTone = value; }
			get { return ringTone; }
		}
		#endregion Properties

	}
}

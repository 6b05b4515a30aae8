// The state of the phone-system stand-in (see PhoneSystemStandIn.cs): its address and ports, the system
// configuration it reports in its start response, and the extensions it holds with their settings.
// Kept in an XML file of its own (PhoneSystemStandIn.xml beside the exe unless another file is named);
// a missing file is written with the defaults below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemData
	{
		// where the switch listens and where it sends; the service's ExtensionSettings must match
		// (NspPrivateIPAddress, PortNumberPrefix and the port offsets: port = prefix * 1000 + offset)
		public string Address = "127.0.0.1";
		public int PortNumberPrefix = 59;
		public int CommandPort = 5;
		public int VmCommandPort = 4;
		public int StatusPort = 91;

		// port-status broadcasts are sent this often, and after each heartbeat
		public int StatusBroadcastSeconds = 5;

		// system configuration sent in the start response (the keys SystemConfig and NumberingPlan read)
		public string SystemType = "LORRITOR-100";
		public string DatabaseOwner = "";
		public string Features = "FFFFF";
		public int CoLines = 8;
		public string ExtensionRange = "100,199";
		public string DepartmentRange = "20,29";
		public string GuestInfo1Range = "300,319";
		public string GuestInfo2Range = "320,339";
		public string QaRange = "340,349";
		public string Broadcast = "350";
		public string Overhead = "80";
		public string GroupRange = "360,369";
		public string CascadeRange = "370,379";
		// feature codes from 560 on: the codes 003 gives feature keys (LorritorDSSKey.GenerateCodeValue)
		public string FeatureRange = "560,599";
		public string SpeedDialRange = "600,699";
		public string RemoteCabinetRange = "8,9";

		public List<StandInExtension> Extensions = new List<StandInExtension>();

		public static PhoneSystemData Load(string path)
		{
			PhoneSystemData data = null;
			if (File.Exists(path))
			{
				using (FileStream stream = File.OpenRead(path))
				{
					data = (PhoneSystemData)new XmlSerializer(typeof(PhoneSystemData)).Deserialize(stream);
				}
			}
			else
			{
				data = CreateDefault();
				data.Save(path);
			}
			return data;
		}

		public void Save(string path)
		{
			using (FileStream stream = File.Create(path))
			{
				new XmlSerializer(typeof(PhoneSystemData)).Serialize(stream, this);
			}
		}

		public static PhoneSystemData CreateDefault()
		{
			PhoneSystemData data = new PhoneSystemData();
			for (int i = 0; i < 6; i++)
			{
				StandInExtension extension = new StandInExtension();
				extension.Number = (100 + i).ToString();
				extension.Name = "Station " + extension.Number;
				extension.Port = i + 1;
				data.Extensions.Add(extension);
			}
			AddDefaultLists(data);
			return data;
		}

		public StandInExtension FindExtension(string number)
		{
			return Extensions.Find(delegate(StandInExtension e) { return e.Number == number; });
		}
	}

	public partial class StandInExtension
	{
		[XmlAttribute] public string Number = "";
		[XmlAttribute] public string Name = "";
		[XmlAttribute] public int Port = 0;
		[XmlAttribute] public string Password = "1234";
		[XmlAttribute] public string PhoneType = "24";
		[XmlAttribute] public string VipType = "VIP";
		[XmlAttribute] public PortStatus Status = PortStatus.OnHook;

		// user programming, FUNC 1 (manage greetings): default greeting and greetings 1-3 active
		[XmlAttribute] public int DefaultGreeting = 1;
		[XmlAttribute] public bool Greeting1 = true;
		[XmlAttribute] public bool Greeting2 = false;
		[XmlAttribute] public bool Greeting3 = false;

		// run-time state: the end point (PC) registered for this extension and its last heartbeat
		[XmlIgnore] public string EndPoint = "";
		[XmlIgnore] public DateTime LastHeartbeat = DateTime.MinValue;
	}
}

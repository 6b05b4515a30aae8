// The lists the phone-system stand-in keeps (see PhoneSystemStandIn.Lists.cs): the ACD departments
// with their agents, logged-in agents and statistics, the video adapters, and the rows of the other
// dynamic lists. Kept in the same data file as the rest of the stand-in's state.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemData
	{
		// a dynamic-list reply is sent in parts of at most this many bytes (the service reads 2048-byte datagrams)
		public int ListPartBytes = 1024;

		// the viewer mode sent with the authorised video adapters: "ADV" advanced, anything else basic
		public string VideoViewerType = "ADV";

		public List<StandInDepartment> Departments = new List<StandInDepartment>();
		public List<StandInVideoAdapter> VideoAdapters = new List<StandInVideoAdapter>();

		// the lists not made from the state above: one row per record, its fields in the order of
		// the service's schema for the list, separated by "~"
		public List<StandInList> Lists = new List<StandInList>();

		public static void AddDefaultLists(PhoneSystemData data)
		{
			data.Departments.Add(new StandInDepartment("20", "Sales", 30, "100 101 102", "100 101"));
			data.Departments.Add(new StandInDepartment("21", "Support", 60, "100 103 104", "103"));
			data.Departments.Add(new StandInDepartment("22", "Service", 20, "105", ""));
			data.Departments[0].SetStatistics(2, 45, 12, 5, 92, 11, 1, 18);
			data.Departments[1].SetStatistics(0, 0, 7, 3, 100, 7, 0, 9);
			data.Departments[2].Type = LorritorDepartmentType.UCD;

			data.VideoAdapters.Add(new StandInVideoAdapter("150", "Front Door", "00:1A:2B:3C:4D:50", "8050", "1", "LOC", true, LorritorVideoViewerEvent.CallConnect));
			data.VideoAdapters.Add(new StandInVideoAdapter("151", "Loading Dock", "00:1A:2B:3C:4D:51", "8051", "2", "LOC", true, LorritorVideoViewerEvent.FobAccessDenied));
			data.VideoAdapters.Add(new StandInVideoAdapter("152", "Lobby", "00:1A:2B:3C:4D:52", "8052", "3", "REM", false, LorritorVideoViewerEvent.Unknown));

			StandInList coLines = data.AddList(DynamicListType.COLineList);
			for (int i = 1; i <= data.CoLines; i++)
			{
				coLines.Rows.Add(i + "~CO Line " + i);
			}
			data.AddList(DynamicListType.GuestInfoMBList, "300~Guest Room 1", "301~Guest Room 2", "320~Suite A");
			data.AddList(DynamicListType.QAMailboxList, "340~Main Menu", "341~After Hours");
			data.AddList(DynamicListType.SpeedDialList, "600~Head Office~5551234567", "601~Service Desk~5557654321");
			data.AddList(DynamicListType.RemoteCabinetList, "8~Branch Office");
			data.AddList(DynamicListType.TenantList, "1~Tenant One", "2~Tenant Two");
			data.AddList(DynamicListType.TextMessagingIPList, "100~127.0.0.1", "101~127.0.0.1");
			data.AddList(DynamicListType.ACDManagersList, "105~20~21~22");
			data.AddList(DynamicListType.ServiceObserveList, "105~100~101~103");
			data.AddList(DynamicListType.AbbreviatedDialingList, "100~5551000~", "101~5551001~");
			data.AddList(DynamicListType.CellularMgmtList, "100~Station 100 Mobile~9~0~1", "101~Station 101 Mobile~9~1~0");
			data.AddList(DynamicListType.AscCardInfoList, "190~127.0.0.1~1234~WAV~MP3");
			data.AddList(DynamicListType.GroupMailBoxList, "350~BROADCAST ALL", "360~GROUP SALES~100~101~102");
			data.AddList(DynamicListType.CascadeMemberList, "370~Cascade One~100~101");
		}

		public StandInList AddList(DynamicListType type, params string[] rows)
		{
			StandInList list = new StandInList();
			list.Type = type;
			list.Rows.AddRange(rows);
			Lists.Add(list);
			return list;
		}

		public StandInList FindList(DynamicListType type)
		{
			return Lists.Find(delegate(StandInList l) { return l.Type == type; });
		}

		public StandInDepartment FindDepartment(string number)
		{
			return Departments.Find(delegate(StandInDepartment d) { return d.Number == number; });
		}

		public StandInVideoAdapter FindVideoAdapter(string number)
		{
			return VideoAdapters.Find(delegate(StandInVideoAdapter a) { return a.Number == number; });
		}
	}

	public class StandInList
	{
		[XmlAttribute] public DynamicListType Type = DynamicListType.Unknown;
		[XmlElement("Row")] public List<string> Rows = new List<string>();
	}

	/// <summary>An ACD department: its agents, who is logged in, its wrap time and its queue statistics.</summary>
	public class StandInDepartment
	{
		[XmlAttribute] public string Number = "";
		[XmlAttribute] public string Name = "";
		[XmlAttribute] public LorritorDepartmentType Type = LorritorDepartmentType.ACD;
		// seconds an agent stays in wrap (65535: until the agent ends it)
		[XmlAttribute] public int WrapSeconds = 30;
		[XmlElement("Agent")] public List<string> Agents = new List<string>();
		[XmlElement("LoggedIn")] public List<string> LoggedIn = new List<string>();

		// calls waiting and how long the oldest has waited when the stand-in starts (seconds)
		[XmlAttribute] public int Queue = 0;
		[XmlAttribute] public int Wait = 0;
		[XmlAttribute] public int AcdCalls = 0;
		[XmlAttribute] public int PbxCalls = 0;
		[XmlAttribute] public int ServiceLevel = 0;
		[XmlAttribute] public int Answered = 0;
		[XmlAttribute] public int Abandoned = 0;
		[XmlAttribute] public int AverageQueue = 0;

		// when the oldest waiting call came in (set from Wait at the first look)
		[XmlIgnore] public DateTime WaitingSince = DateTime.MinValue;

		public StandInDepartment()
		{
		}

		public StandInDepartment(string number, string name, int wrapSeconds, string agents, string loggedIn)
		{
			Number = number;
			Name = name;
			WrapSeconds = wrapSeconds;
			Agents.AddRange(agents.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			LoggedIn.AddRange(loggedIn.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}

		public void SetStatistics(int queue, int wait, int acdCalls, int pbxCalls, int serviceLevel, int answered, int abandoned, int averageQueue)
		{
			Queue = queue;
			Wait = wait;
			AcdCalls = acdCalls;
			PbxCalls = pbxCalls;
			ServiceLevel = serviceLevel;
			Answered = answered;
			Abandoned = abandoned;
			AverageQueue = averageQueue;
		}

		/// <summary>Seconds the oldest waiting call has waited, 0 with an empty queue.</summary>
		public int WaitSeconds()
		{
			if (Queue <= 0)
			{
				return 0;
			}
			if (WaitingSince == DateTime.MinValue)
			{
				WaitingSince = DateTime.Now.AddSeconds(-Wait);
			}
			return (int)(DateTime.Now - WaitingSince).TotalSeconds;
		}
	}

	/// <summary>A video adapter (door or camera station): its list fields, whether this workstation may view it, and its last event.</summary>
	public class StandInVideoAdapter
	{
		[XmlAttribute] public string Number = "";
		[XmlAttribute] public string Name = "";
		[XmlAttribute] public string Mac = "";
		[XmlAttribute] public string Ip = "127.0.0.1";
		[XmlAttribute] public string Port = "";
		[XmlAttribute] public string RfId = "";
		// "LOC" local, anything else remote
		[XmlAttribute] public string Type = "LOC";
		[XmlAttribute] public string Password = "";
		[XmlAttribute] public bool Authorized = true;
		[XmlAttribute] public LorritorVideoViewerEvent LastEvent = LorritorVideoViewerEvent.Unknown;

		public StandInVideoAdapter()
		{
		}

		public StandInVideoAdapter(string number, string name, string mac, string port, string rfId, string type, bool authorized, LorritorVideoViewerEvent lastEvent)
		{
			Number = number;
			Name = name;
			Mac = mac;
			Port = port;
			RfId = rfId;
			Type = type;
			Password = "1" + number;
			Authorized = authorized;
			LastEvent = lastEvent;
		}
	}
}

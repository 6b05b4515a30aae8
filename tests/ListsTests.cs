using System;
using System.Collections.Generic;
using System.Reflection;
using Lorritor.CoreServices.BrivaZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.Keys;
using Lorritor.CoreServices.ElroZo.Tapi.VideoViewer;
using Lorritor.Stubs.PhoneSystem;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// Lists, ACD and video viewer: the jobs of the test client's Dynamic Lists, ACD and
	/// Video Viewer tabs through 003's classes (DynamicList, LorritorKeysCommands, LorritorVideoViewer),
	/// BrivaZo.exe /app and the phone-system stand-in (BrivaZoRunTests' ServiceRun), registered as their
	/// client in an application domain of its own (as VoiceMailTests does).
	/// </summary>
	[Collection("ElroZoTapi client")]
	public class ListsTests : IClassFixture<ClientAppDomain<ListsTests.ListsSystem>>
	{
		private readonly ClientAppDomain<ListsSystem> client;

		public ListsTests(ClientAppDomain<ListsSystem> client)
		{
			this.client = client;
		}

		[Fact]
		public void DynamicListsEachTypeWithAndWithoutForceRefreshFollowTheirSchemas()
		{
			client.System.Job("DynamicLists");
		}

		[Fact]
		public void AcdStatisticsAgentsLoggedInWaitWrapAndRefresh()
		{
			client.System.Job("Acd");
		}

		[Fact]
		public void VideoViewerAdaptersAuthorisationLastEventModeAndRefresh()
		{
			client.System.Job("VideoViewer");
		}

		/// <summary>
		/// The stand-in (its lists sent in parts of at most 200 bytes) and the service, with every list
		/// update, wrap status and video viewer event written down; and the jobs.
		/// </summary>
		public class ListsSystem : ClientEvents, IDisposable
		{

			public ListsSystem()
			{
				Run = new BrivaZoRunTests.ServiceRun(true);
				Run.StandIn.Data.ListPartBytes = 200;
				Run.StandIn.Data.FindDepartment("20").WrapSeconds = 2;
				Run.StartService("/app");
				Assert.True(Run.WaitFor(() => Run.Count("LcdDisplay") >= 1, 30), Run.Output);

				BrivaZoRunTests.RegisterAsClient(Run.ServerPort, "ListsTests");

				DynamicList.DynamicListUpdate += Add;
				ElroZoTapi.WrapStatusUpdate += Add;
				LorritorVideoViewer.AuthorizedVideoAdapterUpdate += Add;
				LorritorVideoViewer.VideoViewerEvent += Add;
			}


			private void Add(DynamicListEventArg e) { Add((object)e); }
			private void Add(WrapStatusEventArg e) { Add((object)e); }
			private void Add(AuthorizedVideoAdapterEventArg e) { Add((object)e); }
			private void Add(VideoViewerEventArg e) { Add((object)e); }



			/// <summary>Whether an event of type T that passes came since Clear (not waiting).</summary>
			public bool Has<T>(Predicate<T> passes = null) where T : class
			{
				lock (events)
				{
					return events.Exists(e => e is T && (passes == null || passes((T)e)));
				}
			}

			/// <summary>Asks for a list and waits for it.</summary>
			public DynamicList List(DynamicListType type, bool force)
			{
				Clear();
				DynamicList.RefreshDynamicList(type, force);
				DynamicListEventArg e = Wait<DynamicListEventArg>(l => l.DynamicList.DynamicListType == type);
				Assert.True(e != null, "no " + type + " (force " + force + ")\n" + Run.Output);
				return e.DynamicList;
			}

			public void Dispose()
			{
				DynamicList.DynamicListUpdate -= Add;
				ElroZoTapi.WrapStatusUpdate -= Add;
				LorritorVideoViewer.AuthorizedVideoAdapterUpdate -= Add;
				LorritorVideoViewer.VideoViewerEvent -= Add;
				ElroZoTapi.UnregisterClient();
				Run.Dispose();
			}

			// Each list type, without and with Force Refresh; the list's columns are its schema,
			// every row has them in that order, and the rows are the stand-in's records (in parts).
			public void DynamicLists()
			{
				for (DynamicListType type = DynamicListType.ExtensionList; type <= DynamicListType.CascadeMemberList; type++)
				{
					List<string> records;
					lock (Run.StandIn.Data)
					{
						records = Run.StandIn.GetListRecords(type, "~");
					}
					foreach (bool force in new bool[] { false, true })
					{
						DynamicList list = List(type, force);
						List<string> columns = new List<string>();
						foreach (DynamicListSchema field in list.Schema)
						{
							columns.Add(field.FieldName);
						}
						Assert.NotEmpty(columns);
						Assert.Equal(records.Count, list.DynamicListDataDictionary.Count);
						foreach (string record in records)
						{
							DynamicListRow row = list.DynamicListDataDictionary[record.Split('~')[0]];
							Assert.Equal(columns, new List<string>(row.DynamicListRowDataDictionary.Keys));
						}
					}
				}
				DynamicList extensions = List(DynamicListType.ExtensionList, true);
				Assert.Equal("Station 105", new ExtensionDynamicListRow(extensions.DynamicListDataDictionary["105"]).Name);
				DynamicList speedDials = List(DynamicListType.SpeedDialList, false);
				Assert.Equal("5557654321", new SpeedDialDynamicListRow(speedDials.DynamicListDataDictionary["601"]).Number);
			}

			// Department statistics, the agents of a department with their logged-in flag,
			// the wait, Wrap with its time and its end, log off/on, Refresh.
			public void Acd()
			{
				List(DynamicListType.ExtensionList, true);
				Assert.Equal("Sales", new DepartmentDynamicListRow(List(DynamicListType.DepartmentList, true).DynamicListDataDictionary["20"]).Name);
				Assert.Equal(new object[] { "100", "101", "102" }, new AgentLoggedInDynamicListRow(List(DynamicListType.AgentsList, true).DynamicListDataDictionary["20"]).AgentItems.ToArray());
				Assert.Equal(new object[] { "100", "101" }, new AgentLoggedInDynamicListRow(List(DynamicListType.AgentsLoggedInList, true).DynamicListDataDictionary["20"]).AgentItems.ToArray());
				ACDStatsDynamicListRow sales = new ACDStatsDynamicListRow(List(DynamicListType.ACDStatsList, true).DynamicListDataDictionary["20"]);
				Assert.Equal("2", sales.Queue);
				Assert.Equal("2", sales.Agents);
				Assert.True(int.Parse(sales.Wait) >= 45, sales.Wait);

				// Wrap: the switch says wrap is on for the department's time, and off when it is over
				Clear();
				LorritorKeysCommands.AcdWrap();
				WrapStatusEventArg wrap = Wait<WrapStatusEventArg>(w => w.WrapMode);
				Assert.True(wrap != null, Run.Output);
				Assert.Equal(2, wrap.WrapTime);
				Assert.True(Run.WaitFor(() => { lock (Run.StandIn.Data) return Run.StandIn.Data.FindExtension("100").Status == PortStatus.AcdWrap; }, 5));
				Assert.NotNull(Wait<WrapStatusEventArg>(w => !w.WrapMode));
				Assert.True(Run.WaitFor(() => { lock (Run.StandIn.Data) return Run.StandIn.Data.FindExtension("100").Status == PortStatus.OnHook; }, 5));

				// log off from 20: the switch sends the logged-in agents and statistics again
				Clear();
				LorritorKeysCommands.AgentLogonOff("20");
				DynamicListEventArg loggedIn = Wait<DynamicListEventArg>(l => l.DynamicList.DynamicListType == DynamicListType.AgentsLoggedInList);
				Assert.Equal(new object[] { "101" }, new AgentLoggedInDynamicListRow(loggedIn.DynamicList.DynamicListDataDictionary["20"]).AgentItems.ToArray());
				DynamicListEventArg stats = Wait<DynamicListEventArg>(l => l.DynamicList.DynamicListType == DynamicListType.ACDStatsList);
				Assert.Equal("1", new ACDStatsDynamicListRow(stats.DynamicList.DynamicListDataDictionary["20"]).Agents);

				// logged on nowhere, the agent cannot wrap; logged on again (Refresh shows it)
				Clear();
				LorritorKeysCommands.AcdWrap();
				LorritorKeysCommands.AgentLogonOff("20");
				Assert.NotNull(Wait<DynamicListEventArg>(l => l.DynamicList.DynamicListType == DynamicListType.AgentsLoggedInList));
				Assert.False(Has<WrapStatusEventArg>());
				Assert.Equal(new object[] { "101", "100" }, new AgentLoggedInDynamicListRow(List(DynamicListType.AgentsLoggedInList, false).DynamicListDataDictionary["20"]).AgentItems.ToArray());

				// the wait counts on while the call waits; an empty queue has none
				Assert.True(Run.StandIn.SetQueue("21", 1, 30));
				Assert.Equal("30", new ACDStatsDynamicListRow(List(DynamicListType.ACDStatsList, true).DynamicListDataDictionary["21"]).Wait);
				System.Threading.Thread.Sleep(1100);
				Assert.NotEqual("30", new ACDStatsDynamicListRow(List(DynamicListType.ACDStatsList, true).DynamicListDataDictionary["21"]).Wait);
				Assert.True(Run.StandIn.SetQueue("21", 0, 0));
				Assert.Equal("0", new ACDStatsDynamicListRow(List(DynamicListType.ACDStatsList, true).DynamicListDataDictionary["21"]).Wait);
			}

			// The adapters, their authorisation and the viewer mode, each authorised adapter's
			// last event, a new event, and Refresh.
			public void VideoViewer()
			{
				DynamicList adapters = List(DynamicListType.VideoAdapterList, true);
				VideoViewerDynamicListRow lobby = new VideoViewerDynamicListRow(adapters.DynamicListDataDictionary["152"]);
				Assert.Equal(152, lobby.VideoAdapterID);
				Assert.Equal(LorritorVideoAdapterType.Remote, lobby.AdapterType);
				Assert.Equal(3, adapters.DynamicListDataDictionary.Count);

				Clear();
				LorritorVideoViewer.RequestAuthorizedVideoAdapters();
				AuthorizedVideoAdapterEventArg authorised = Wait<AuthorizedVideoAdapterEventArg>(a => true);
				Assert.True(authorised != null, Run.Output);
				Assert.Equal(LorritorVideoViewerMode.AdvancedMode, authorised.ViewerMode);
				Assert.Equal(new object[] { 150, 151 }, authorised.AuthorizedEvidList.ToArray());
				Assert.NotNull(Wait<VideoViewerEventArg>(v => v.VideoID == 150 && v.EventType == LorritorVideoViewerEvent.CallConnect && v.AllAuthorizedExtensions));
				Assert.NotNull(Wait<VideoViewerEventArg>(v => v.VideoID == 151 && v.EventType == LorritorVideoViewerEvent.FobAccessDenied));

				// a door event: authorised adapters' events reach the viewer, others' do not
				Clear();
				Assert.True(Run.StandIn.SetVideoEvent("152", LorritorVideoViewerEvent.CallButtonPress));
				Assert.True(Run.StandIn.SetVideoEvent("150", LorritorVideoViewerEvent.CallWaiting));
				Assert.NotNull(Wait<VideoViewerEventArg>(v => v.VideoID == 150 && v.EventType == LorritorVideoViewerEvent.CallWaiting));
				Assert.False(Has<VideoViewerEventArg>(v => v.VideoID == 152));

				// Refresh: the list again, and the last events with the authorisation
				Run.StandIn.Data.VideoViewerType = "BASIC";
				List(DynamicListType.VideoAdapterList, true);
				LorritorVideoViewer.RequestAuthorizedVideoAdapters();
				Assert.NotNull(Wait<AuthorizedVideoAdapterEventArg>(a => a.ViewerMode == LorritorVideoViewerMode.BasicMode));
				Assert.NotNull(Wait<VideoViewerEventArg>(v => v.VideoID == 150 && v.EventType == LorritorVideoViewerEvent.CallWaiting));
			}
		}

		/// <summary>
		/// How DynamicListTemplate (004) assembles the parts of a list reply: parts out of order, a
		/// missing part, an empty list.
		/// </summary>
		public class Template
		{
			private static DynamicListTemplate ExtensionTemplate()
			{
				DynamicListTemplate template = new DynamicListTemplate(DynamicListType.ExtensionList);
				template.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
				template.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
				template.DynamicList.Schema.Add(new DynamicListSchema("PORT", DynamicListDataType.Long, "0"));
				return template;
			}

			// one reply message: its STATUS and one DATA pair per record
			private static VspMessage Part(string status, params string[] records)
			{
				VspMessage message = new VspMessage(VspMsgType.DynamicListResponse);
				message.AddMessagePair("MSG_BEG", "VSP");
				message.AddMessagePair("MSG_END", "VSP");
				message.AddMessagePair("LIST", "0");
				message.AddMessagePair("STATUS", status);
				foreach (string record in records)
				{
					message.AddMessagePair("DATA", record);
				}
				return message;
			}

			private static List<string> Keys(DynamicListTemplate template)
			{
				List<string> keys = new List<string>(template.DynamicList.DynamicListDataDictionary.Keys);
				keys.Sort();
				return keys;
			}

			[Fact]
			public void MiddlePartsInAnyOrderGiveTheSameList()
			{
				DynamicListTemplate template = ExtensionTemplate();

				template.ProcessDynamicListMessage(Part("1", "100~Ann~1~"));
				template.ProcessDynamicListMessage(Part("2", "103~Dan~4~"));
				template.ProcessDynamicListMessage(Part("2", "101~Bob~2~", "102~Cy~3~"));
				Assert.False(template.IsComplete());
				template.ProcessDynamicListMessage(Part("4", "104~Eve~5~"));

				Assert.True(template.IsComplete());
				Assert.Equal(new[] { "100", "101", "102", "103", "104" }, Keys(template));
				Assert.Equal("Dan", template.DynamicList.DynamicListDataDictionary["103"].DynamicListRowDataDictionary["NAME"]);
			}

			[Fact]
			public void PartsOutOfOrderAroundTheFirstAndLastPart()
			{
				DynamicListTemplate template = ExtensionTemplate();

				// a part before the first part: the first part starts the list afresh and drops it
				template.ProcessDynamicListMessage(Part("2", "101~Bob~2~"));
				template.ProcessDynamicListMessage(Part("1", "100~Ann~1~"));
				Assert.Equal(new[] { "100" }, Keys(template));

				// a part after the last part: the list was complete without it; with it the list
				// waits for the next last part
				template.ProcessDynamicListMessage(Part("4", "104~Eve~5~"));
				Assert.True(template.IsComplete());
				Assert.Equal(new[] { "100", "104" }, Keys(template));
				template.ProcessDynamicListMessage(Part("2", "102~Cy~3~"));
				Assert.False(template.IsComplete());
				Assert.Equal("2", template.MessageSeq);
			}

			[Fact]
			public void MissingPart()
			{
				DynamicListTemplate template = ExtensionTemplate();

				// a lost middle part: the list completes without its records
				template.ProcessDynamicListMessage(Part("1", "100~Ann~1~"));
				template.ProcessDynamicListMessage(Part("4", "104~Eve~5~"));
				Assert.True(template.IsComplete());
				Assert.Equal(new[] { "100", "104" }, Keys(template));

				// a lost last part: the list never completes, and the next reply replaces it
				template.ProcessDynamicListMessage(Part("1", "200~Fay~1~"));
				template.ProcessDynamicListMessage(Part("2", "201~Gus~2~"));
				Assert.False(template.IsComplete());
				template.ProcessDynamicListMessage(Part("5", "300~Hal~3~"));
				Assert.True(template.IsComplete());
				Assert.Equal(new[] { "300" }, Keys(template));

				// a lost first part: without Force Refresh the rows held stay beside the new ones;
				// RefreshAll drops them when it asks
				template.ProcessDynamicListMessage(Part("2", "301~Ida~4~"));
				template.ProcessDynamicListMessage(Part("4", "302~Jo~5~"));
				Assert.True(template.IsComplete());
				Assert.Equal(new[] { "300", "301", "302" }, Keys(template));
			}

			[Fact]
			public void EmptyList()
			{
				DynamicListTemplate template = ExtensionTemplate();
				template.ProcessDynamicListMessage(Part("5", "100~Ann~1~", "101~Bob~2~"));
				Assert.Equal(2, template.DynamicList.DynamicListDataDictionary.Count);

				// an empty list is one message without records: complete, no rows, the schema kept
				template.ProcessDynamicListMessage(Part("5"));
				Assert.True(template.IsComplete());
				Assert.Empty(template.DynamicList.DynamicListDataDictionary);
				Assert.Equal(3, template.DynamicList.Schema.Count);

				// an empty record adds no row
				template.ProcessDynamicListMessage(Part("5", ""));
				Assert.True(template.IsComplete());
				Assert.Empty(template.DynamicList.DynamicListDataDictionary);
			}
		}
	}
}

/*
 * Exercises the call, status and message paths of ElroZoTapi end to end, and tests its message
 * parsers one at a time. Each CallsTests fact passes a static job to CallsDomain.Run, so the job
 * runs inside a separate application domain. There the static field system holds one CallsSystem
 * that all jobs share; CallsDomain builds it through Start when constructed and releases it
 * through Stop when disposed. Each job first calls system.Idle, then drives ElroZoTapi,
 * LorritorKeys or LorritorOperator and waits for recorded events or for changes in the StandIn's
 * extension data. CallsParserTests feeds hand-built VspMessage instances straight into the
 * event-args parsers, and CallsCollection keeps the jobs from running alongside other tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Lorritor.Applications.BrireNia.TestControls;
using Lorritor.CoreServices.BrivaZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.Keys;
using Lorritor.CoreServices.ElroZo.Tapi.Operator;
using Lorritor.Stubs.PhoneSystem;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// Calls, status and messages: the jobs of the test client's top panel and its call
	/// and status tabs through ElroZoTapi, the service and the phone-system stand-in.
	/// </summary>
	[Collection("Calls")]
	public class CallsTests : IClassFixture<CallsTests.CallsDomain>
	{
		/// <summary>
		/// The class fixture: xUnit creates one instance for all facts in this class and disposes
		/// it after the last one, so every job shares one domain and one running service.
		/// </summary>
		private readonly CallsDomain domain;

		// the system of the domain the jobs run in
		private static CallsSystem system = null;

		/// <summary>
		/// xUnit passes in the class fixture; keeping it lets each fact forward its job to that
		/// same domain.
		/// </summary>
		public CallsTests(CallsDomain domain)
		{
			this.domain = domain;
		}

		/// <summary>
		/// An application domain of its own for ElroZoTapi's static client state (one client per
		/// process, as in the programs; other tests register clients too): the jobs run in it.
		/// </summary>
		public class CallsDomain : ClientAppDomain
		{
			/// <summary>
			/// Start runs while the fixture is being constructed, so a service that fails to start
			/// fails the fixture, and with it every fact in the class.
			/// </summary>
			public CallsDomain() : base("CallsTests")
			{
				Run(Start);
			}

			public override void Dispose()
			{
				// Stop runs before base.Dispose so the client is unregistered and the service shut
				// down inside the domain while it still exists.
				Run(Stop);
				base.Dispose();
			}
		}

		private static void Start()
		{
			// Runs inside CallsDomain; this is the only assignment of the shared system.
			system = new CallsSystem();
		}

		private static void Stop()
		{
			system.Dispose();
		}

		/// <summary>
		/// The stand-in and BrivaZo.exe /app (BrivaZoRunTests' ServiceRun), and this domain registered as
		/// their client the way ElroZoTapi.CoreTapi registers (see BrivaZoRunTests), for all the jobs;
		/// every event ElroZoTapi raises is written down.
		/// </summary>
		public class CallsSystem : ClientEvents, IDisposable
		{

			public CallsSystem()
			{
				// Run is created first because every later step reads its ports, output and
				// StandIn; StartService launches the service with the /app argument.
				Run = new BrivaZoRunTests.ServiceRun(true);
				Run.StartService("/app");
				// Blocks up to 30 seconds until at least one LcdDisplay request has been received,
				// the last request of the start-up sequence that StartedUp also looks for; on
				// timeout the service output becomes the failure message.
				Assert.True(Run.WaitFor(() => Run.Count("LcdDisplay") >= 1, 30), Run.Output);

				// Registration happens before the subscriptions below, and the Wait, Clear and
				// Idle calls in the jobs depend on both being in place.
				BrivaZoRunTests.RegisterAsClient(Run.ServerPort, "CallsTests");

				// Each subscription binds to the typed Add overload whose parameter matches that
				// event's delegate; all of them pass the argument on to the Add(object) this class
				// inherits from ClientEvents, so one record holds events of every kind.
				ElroZoTapi.ExtensionStatusChanged += Add;
				ElroZoTapi.LCDChanged += Add;
				ElroZoTapi.SystemConfigUpdate += Add;
				ElroZoTapi.DateTimeEvent += Add;
				ElroZoTapi.StatusUpdate += Add;
				ElroZoTapi.CurrentModeChanged += Add;
				ElroZoTapi.CallerIdChanged += Add;
				ElroZoTapi.CallForwardChanged += Add;
				ElroZoTapi.HoldingCallsEvent += Add;
				ElroZoTapi.RingingExtensionsEvent += Add;
				ElroZoTapi.AreaCodesEvent += Add;
				ElroZoTapi.ConferenceStatusChanged += Add;
				// The operator call-state event lives on LorritorOperator rather than ElroZoTapi,
				// and subscribing here lets the operator job wait for
				// CallStateNotificationEventArg through the same record.
				LorritorOperator.CallStateNotificationEvent += Add;
			}


			// the handlers each event type needs
			private void Add(ExtensionStatusEventArgs e) { Add((object)e); }
			/// <summary>
			/// The cast to object is what routes each call to the inherited Add(object); without
			/// it, overload resolution would pick the same typed method again and recurse until the
			/// stack overflows.
			/// </summary>
			private void Add(LCDChangedEventArgs e) { Add((object)e); }
			private void Add(SystemConfigEventArg e) { Add((object)e); }
			private void Add(DateTimeEventArg e) { Add((object)e); }
			private void Add(StationStatusEventArg e) { Add((object)e); }
			private void Add(CurrentModeEventArgs e) { Add((object)e); }
			private void Add(CallerIdEventArgs e) { Add((object)e); }
			private void Add(CallForwardEventArgs e) { Add((object)e); }
			private void Add(HoldingCallsEventArgs e) { Add((object)e); }
			private void Add(RingingExtensionsEventArgs e) { Add((object)e); }
			private void Add(AreaCodesEventArgs e) { Add((object)e); }
			private void Add(ConferenceStatusEventArgs e) { Add((object)e); }
			private void Add(CallStateNotificationEventArg e) { Add((object)e); }



			/// <summary>Whether the start-up sequence (ENDPNT ... LcdDisplay) ran after the first received requests, waiting up to 30 s.</summary>
			public bool StartedUp(int received)
			{
				// Polls the received-request list until an ENDPNT appears at or after index
				// received and a LcdDisplay appears after that ENDPNT. For example, if 40 requests
				// had arrived before the change, an ENDPNT at index 45 followed by LcdDisplay at
				// 52 satisfies it, and requests before index 40 are ignored.
				return Run.WaitFor(() =>
				{
					List<string> requests = Run.Received();
					// IndexOf with a start index skips requests left from earlier start-ups; -1
					// means no new registration has arrived yet.
					int registered = requests.IndexOf("ENDPNT", received);
					return registered >= 0 && requests.IndexOf("LcdDisplay", registered) >= 0;
				}, 30);
			}

			public StandInExtension Extension(string number)
			{
				// Reads the StandIn's data directly, without locking; Idle and the operator job
				// take Run.StandIn.Data's lock when they read several fields together.
				return Run.StandIn.Data.FindExtension(number);
			}

			/// <summary>Extension 100 back on hook with no call, and the events forgotten.</summary>
			public void Idle()
			{
				// Hanging up first means the job starts on hook, whatever call the previous job
				// left connected.
				ElroZoTapi.HangUp();
				// Mode and Connected are read under the data lock so both come from one consistent
				// state; the wait allows 10 seconds.
				Assert.True(Run.WaitFor(() => { lock (Run.StandIn.Data) return Extension("100").Mode == OffHookMode.OnHook && Extension("100").Connected == null; }, 10));
				// The pause lets events caused by the hang-up arrive before Clear, so they cannot
				// later satisfy a wait in the next job.
				Thread.Sleep(300);
				Clear();
			}

			public void Dispose()
			{
				// Unregisters before disposing Run, so the service is still running when the
				// client leaves.
				ElroZoTapi.UnregisterClient();
				Run.Dispose();
			}
		}

		#region Jobs

		[Fact]
		public void TopPanelSettingsKeysAndServiceFlags()
		{
			// Runs the job inside CallsDomain, where system was created; every fact below forwards
			// its job the same way.
			domain.Run(TopPanelSettingsKeysAndServiceFlagsJob);
		}

		private static void TopPanelSettingsKeysAndServiceFlagsJob()
		{
			system.Idle();
			ExtensionSettings settings = ElroZoTapi.GetExtensionSettings();
			Assert.Equal("100", settings.Extension);

			// an invalid address is refused with its message and nothing reconnects
			int registrations = system.Run.Count("ENDPNT");
			settings.NspPrivateIPAddress = "127.0.0.300";
			string error = "";
			// UpdateExtensionSettings fills error through the ref parameter; a false return
			// together with that text is the refusal.
			Assert.False(ElroZoTapi.UpdateExtensionSettings(settings, ref error));
			Assert.Equal("Invalid Private NSP IP Address - 127.0.0.300", error);
			Assert.Equal(registrations, system.Run.Count("ENDPNT"));

			// a valid change: the service reconnects as 101 (the start-up sequence again) and the settings
			// read back changed; then back to 100
			settings.NspPrivateIPAddress = "127.0.0.1";
			settings.Extension = "101";
			// The request count before the update becomes the start index for StartedUp, so the
			// original start-up is not counted.
			int received = system.Run.Received().Count;
			Assert.True(ElroZoTapi.UpdateExtensionSettings(settings, ref error), error);
			// The check needs both a fresh start-up and a non-empty EndPoint on 101; the full
			// request list becomes the failure message.
			Assert.True(system.StartedUp(received) && system.Extension("101").EndPoint != "", string.Join(",", system.Run.Received().ToArray()));
			Assert.Equal("101", ElroZoTapi.GetExtensionSettings().Extension);
			settings.Extension = "100";
			received = system.Run.Received().Count;
			// Switching back is required because Idle and the later jobs all work with extension
			// 100.
			Assert.True(ElroZoTapi.UpdateExtensionSettings(settings, ref error), error);
			Assert.True(system.StartedUp(received), string.Join(",", system.Run.Received().ToArray()));
			// Clearing drops the start-up events, so only events caused by Speaker can match the
			// waits below.
			system.Clear();

			// Speaker takes the line (the state and the display follow), Release puts it back
			LorritorKeysFeatures.Speaker();
			// The assertions treat a null from Wait as meaning no matching event was recorded in
			// time.
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.HookStatus && e.Dialing && e.ExtHookMode == OffHookMode.OffHookSpeaker));
			Assert.NotNull(system.Wait<LCDChangedEventArgs>(e => e.Message.StartsWith("DIAL")));
			// Clearing before Release means the on-hook waits can only be met by events recorded
			// after it.
			system.Clear();
			LorritorKeysFeatures.Release();
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => !e.HookStatus && e.ExtHookMode == OffHookMode.OnHook));
			Assert.NotNull(system.Wait<LCDChangedEventArgs>(e => e.Message.StartsWith("Station 100")));

			// the service's flags; Force Operator Console Active reaches the switch with the next heartbeat
			ElroZoTapi.SetKeepHeartbeatActive(false);
			// Each setter is read back at once to confirm the flag round-trips through the
			// service.
			Assert.False(ElroZoTapi.GetKeepHeartbeatActive());
			ElroZoTapi.SetKeepHeartbeatActive(true);
			Assert.True(ElroZoTapi.GetKeepHeartbeatActive());
			LorritorOperator.SetForceOperatorConsoleActive(true);
			Assert.True(LorritorOperator.GetForceOperatorConsoleActive());
			// Allows 40 seconds because the flag reaches the switch only with the next heartbeat,
			// so the heartbeat interval sets the delay.
			Assert.True(system.Run.WaitFor(() => system.Extension("100").OperatorConsole, 40), system.Run.Output);
			// Resetting the flag keeps later jobs from running with the operator console forced
			// on.
			LorritorOperator.SetForceOperatorConsoleActive(false);
			Assert.False(LorritorOperator.GetForceOperatorConsoleActive());
		}

		[Fact]
		public void MessagesStreamStopsAndRestarts()
		{
			domain.Run(MessagesStreamStopsAndRestartsJob);
		}

		private static void MessagesStreamStopsAndRestartsJob()
		{
			system.Idle();
			List<string> stream = new List<string>();
			// The handler appends each message's text under a lock, because the polls below read
			// the list while events may still be adding to it.
			VspMessageEventHandler handler = delegate(VspMessageEventArgs e) { lock (stream) stream.Add(e.VspMessage.ToString()); };

			ElroZoTapi.VspMessageEvent += handler;
			ElroZoTapi.RefreshExtensionStatus();
			// RefreshExtensionStatus should produce a type 206 message for extension 100; its
			// arrival shows the handler receives the stream.
			Assert.True(system.Run.WaitFor(() => { lock (stream) return stream.Exists(m => m.Contains("MSG_TYP|206|EXT|100|")); }, 15));

			// Active off: nothing more arrives
			ElroZoTapi.VspMessageEvent -= handler;
			int count;
			// The count is taken after unsubscribing, so it must stay the same through the
			// two-second pause that follows.
			lock (stream) count = stream.Count;
			ElroZoTapi.RefreshExtensionStatus();
			// A fixed pause is used because an absence cannot be waited for; a message arriving
			// after the pause would go unnoticed.
			Thread.Sleep(2000);
			lock (stream) Assert.Equal(count, stream.Count);

			// Active again
			ElroZoTapi.VspMessageEvent += handler;
			ElroZoTapi.RefreshLCD();
			// The match needs a type 219 LCD message, which the earlier part never waited for, so
			// a hit here comes from the resubscribed handler.
			Assert.True(system.Run.WaitFor(() => { lock (stream) return stream.Exists(m => m.Contains("MSG_TYP|219|") && m.Contains("LCD|Station 100")); }, 15));
			// Unsubscribing keeps the handler from outliving the job in the shared domain.
			ElroZoTapi.VspMessageEvent -= handler;
		}

		[Fact]
		public void SystemConfigurationAndDateTimeShowAndRefresh()
		{
			domain.Run(SystemConfigurationAndDateTimeShowAndRefreshJob);
		}

		private static void SystemConfigurationAndDateTimeShowAndRefreshJob()
		{
			system.Idle();
			ElroZoTapi.RefreshSystemConfig();
			// The predicate accepts the first configuration event, whatever its content.
			SystemConfigEventArg config = system.Wait<SystemConfigEventArg>(e => true);
			Assert.NotNull(config);
			Assert.Equal(LorritorSystemType.Lorritor100, config.SystemConfig.SystemType);
			Assert.Equal(100, config.SystemConfig.NumberingPlan.ExtStart);

			ElroZoTapi.RefreshDateTime();
			DateTimeEventArg date = system.Wait<DateTimeEventArg>(e => true);
			Assert.NotNull(date);
			// The reported switch time must be within one minute of the local clock.
			Assert.True(Math.Abs((date.DateTime - DateTime.Now).TotalMinutes) < 1);

			// Refresh asks the switch again (VspStartRequest) and the configuration comes back
			int requests = system.Run.Count("VspStartRequest");
			// Clearing first means the configuration waited for below must come from the new
			// request.
			system.Clear();
			ElroZoTapi.UpdateSystemConfig();
			Assert.NotNull(system.Wait<SystemConfigEventArg>(e => e.SystemConfig.NumberingPlan.ExtEnd == 199));
			Assert.Equal(requests + 1, system.Run.Count("VspStartRequest"));
		}

		[Fact]
		public void StationAndExtensionStatusFollowTheCalls()
		{
			domain.Run(StationAndExtensionStatusFollowTheCallsJob);
		}

		private static void StationAndExtensionStatusFollowTheCallsJob()
		{
			system.Idle();
			// station status (the stations come from the extension list, which the test client's ACD
			// view asks for): 100 off hook, then on hook again
			DynamicList.RefreshDynamicList(DynamicListType.ExtensionList, true);
			ElroZoTapi.RefreshStationStatus();
			Assert.NotNull(system.Wait<StationStatusEventArg>(e => e.StationStatus.StationExtDictionary.ContainsKey("100")));
			LorritorKeysFeatures.Speaker();
			// ContainsKey is checked before indexing because the Dictionary indexer throws
			// KeyNotFoundException for a missing key.
			Assert.NotNull(system.Wait<StationStatusEventArg>(e => e.StationStatus.StationExtDictionary.ContainsKey("100")
				&& e.StationStatus.StationExtDictionary["100"].StationStatus == PortStatus.OffHook));
			system.Idle();
			Assert.NotNull(system.Wait<StationStatusEventArg>(e => e.StationStatus.StationExtDictionary["100"].StationStatus == PortStatus.OnHook));

			// mode: DND on and off
			LorritorKeysFeatures.MuteDND();
			Assert.NotNull(system.Wait<CurrentModeEventArgs>(e => e.Dnd));
			// Clearing between the two toggles matters: a mode event recorded before the first
			// toggle has Dnd false and would otherwise satisfy the second wait at once.
			system.Clear();
			LorritorKeysFeatures.MuteDND();
			Assert.NotNull(system.Wait<CurrentModeEventArgs>(e => !e.Dnd));

			// call forward to 103 and off
			ElroZoTapi.CallForward("103", CallFwdType.Extension);
			Assert.NotNull(system.Wait<CallForwardEventArgs>(e => e.CallFwdType == CallFwdType.Extension && e.CallFwdNumber == "103"));
			system.Clear();
			// An empty number with CallFwdType.None turns forwarding off.
			ElroZoTapi.CallForward("", CallFwdType.None);
			Assert.NotNull(system.Wait<CallForwardEventArgs>(e => e.CallFwdType == CallFwdType.None));

			// a call comes in: caller ID and the ringing extensions; answered, the list is empty
			Assert.True(system.Run.StandIn.Ring("100", "5559876", "JANE"));
			// Requiring a CoLineNumber above zero means the call must arrive on an outside line,
			// not from a station.
			Assert.NotNull(system.Wait<CallerIdEventArgs>(e => e.CallerName == "JANE" && e.CallerNumber == "5559876" && e.CoLineNumber > 0));
			Assert.NotNull(system.Wait<RingingExtensionsEventArgs>(e => e.NumbersList.Contains("100")));
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Ringing));
			system.Clear();
			// After the answer, the ringing list is expected to be empty and the connection to
			// show the caller's number.
			LorritorKeysFeatures.Answer();
			Assert.NotNull(system.Wait<RingingExtensionsEventArgs>(e => e.NumbersList.Count == 0));
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "5559876"));

			// held, it shows in the holding calls; recalled from hold, it is connected again
			system.Clear();
			LorritorKeysFeatures.Hold();
			HoldingCallsEventArgs holding = system.Wait<HoldingCallsEventArgs>(e => e.HeldCallList.Count == 1);
			Assert.NotNull(holding);
			// HeldCallList holds plain objects, so the entry is cast to HeldCall, whose
			// RecallFromHold is used below.
			HeldCall held = (HeldCall)holding.HeldCallList[0];
			Assert.Equal("5559876", held.Number);
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.ExtensionHold && e.ExtensionHoldNum == "5559876"));
			system.Clear();
			held.RecallFromHold();
			Assert.NotNull(system.Wait<HoldingCallsEventArgs>(e => e.HeldCallList.Count == 0));
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "5559876"));
			// Idle hangs up the recalled call so the next job starts on hook.
			system.Idle();
		}

		[Fact]
		public void CommandsKeysDialHangUpAndDialPad()
		{
			domain.Run(CommandsKeysDialHangUpAndDialPadJob);
		}

		private static void CommandsKeysDialHangUpAndDialPadJob()
		{
			system.Idle();
			// a feature key and a command key reach the switch
			LorritorKeys.DoKeyPress("VoiceMail");
			// An LCD showing KEY 16 is the evidence that the VoiceMail key press reached the
			// switch.
			Assert.NotNull(system.Wait<LCDChangedEventArgs>(e => e.Message.Contains("KEY 16")));
			// The mode before the key press is read from the StandIn, so the wait passes on any
			// change rather than on one particular next mode.
			LorritorDayNightMode before = system.Run.StandIn.Data.DayNightMode;
			LorritorKeys.DoKeyPress("DayNight");
			Assert.NotNull(system.Wait<CurrentModeEventArgs>(e => e.LorritorDayNightMode != before));

			// the dial plan from the switch's area codes: 480 is local (seven digits), 602 local with ten
			ElroZoTapi.RefreshAreaCodeList();
			Assert.NotNull(system.Wait<AreaCodesEventArgs>(e => e.Local7List.Contains("480")));
			string dialString = "", lac = "";
			// For an area code in Local7List the area code is dropped: the ten digits 4805551234
			// become 5551234, with 9 returned as lac.
			Assert.True(ElroZoTapi.GetDialNumber("(480) 555-1234", ref dialString, ref lac));
			Assert.Equal("9", lac);
			Assert.Equal("5551234", dialString);
			// For 312 the expected dial string is 1 followed by all ten digits, 13125551234; lac
			// is not checked here.
			Assert.True(ElroZoTapi.GetDialNumber("312 555 1234", ref dialString, ref lac));
			Assert.Equal("13125551234", dialString);

			system.Clear();
			// DialNumber returns lac and number joined by @, giving 9@5551234; the name passed in
			// comes back in capitals in ConnectedTo and on the LCD.
			Assert.Equal("9@5551234", ElroZoTapi.DialNumber("(480) 555-1234", "Bob"));
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "5551234" && e.ConnectedTo == "BOB"));
			Assert.NotNull(system.Wait<LCDChangedEventArgs>(e => e.Message.StartsWith("BOB")));
			system.Clear();
			ElroZoTapi.HangUp();
			// Both Connected and HookStatus must be false, so the hang-up has to leave the line as
			// well as end the call.
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => !e.Connected && !e.HookStatus));

			// the dial pad: 1, 0, 1 calls extension 101
			LorritorKeysDialPad.One();
			// The pauses space out the digits so each reaches the switch as a separate press
			// before the next one.
			Thread.Sleep(300);
			LorritorKeysDialPad.Zero();
			Thread.Sleep(300);
			LorritorKeysDialPad.One();
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "101"));
			system.Idle();
		}

		[Fact]
		public void ConferenceCallAddJoinReleaseRefresh()
		{
			domain.Run(ConferenceCallAddJoinReleaseRefreshJob);
		}

		private static void ConferenceCallAddJoinReleaseRefreshJob()
		{
			system.Idle();
			// Dials 101 with an empty name; the first party must be connected before another one
			// is added.
			ElroZoTapi.DialNumber("101", "");
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "101"));
			ElroZoTapi.AddToConference("102");
			// Adding 102 puts 101 on hold while 102 connects, so both flags are expected on one
			// status event.
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "102" && e.ExtensionHold));
			ElroZoTapi.JoinConference();
			// After joining, the conference has two parties besides host 100.
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Conference && e.ConferenceCount == 2 && e.ConferenceHost == "100"));
			ElroZoTapi.AddToConference("4805551234");
			// The pause gives the call to the outside number time to proceed before Clear and the
			// second join.
			Thread.Sleep(500);
			system.Clear();
			ElroZoTapi.JoinConference();
			// A list of three means 101, 102 and the outside number are all members.
			ConferenceStatusEventArgs conference = system.Wait<ConferenceStatusEventArgs>(e => e.ConferenceList.Count == 3);
			Assert.NotNull(conference);
			ConferenceMember member = null;
			// The member for 102 is found by its number rather than by its position in the list;
			// if several members matched, the last one would be kept.
			foreach (ConferenceMember m in conference.ConferenceList)
			{
				if (m.Number == "102")
				{
					member = m;
				}
			}
			Assert.NotNull(member);

			system.Clear();
			// Removal is done by CallID, not by number.
			ElroZoTapi.RemoveFromConference(member.CallID);
			Assert.NotNull(system.Wait<ConferenceStatusEventArgs>(e => e.ConferenceList.Count == 2));
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Conference && e.ConferenceCount == 2));
			// Extension 102 going on hook in the StandIn's data confirms that the switch dropped
			// the removed party.
			Assert.True(system.Run.WaitFor(() => system.Extension("102").Mode == OffHookMode.OnHook, 10));

			system.Clear();
			ElroZoTapi.RefreshConferenceStatus();
			conference = system.Wait<ConferenceStatusEventArgs>(e => true);
			// After the refresh, the two remaining members are expected in this order: 101, then
			// the outside number.
			Assert.Equal(new[] { "101", "4805551234" }, new[] { ((ConferenceMember)conference.ConferenceList[0]).Number, ((ConferenceMember)conference.ConferenceList[1]).Number });
			system.Idle();
		}

		[Fact]
		public void OperatorCallsFromTheBroadcast()
		{
			domain.Run(OperatorCallsFromTheBroadcastJob);
		}

		private static void OperatorCallsFromTheBroadcastJob()
		{
			system.Idle();
			Assert.True(system.Run.StandIn.Ring("100", "6025550000", "ACME"));
			// The first broadcast for the new call carries state Ringing and the caller's name;
			// its LineNumber and CallID drive the steps that follow.
			CallStateNotificationEventArg call = system.Wait<CallStateNotificationEventArg>(e => e.OperaterCallState == LorritorOperatorCallState.Ringing && e.CidName == "ACME");
			Assert.NotNull(call);
			Assert.Equal("6025550000", call.CidNumber);
			// The department arrives as 20, the same value the parser test reads as hex.
			Assert.Equal("20", call.Department);

			// Each Step performs one operator action and waits for that call's broadcast with the
			// expected state, so the states must follow in this order.
			Step(() => LorritorOperator.AnswerCallID(call.LineNumber, call.CallID), call.CallID, LorritorOperatorCallState.Answered);
			Assert.NotNull(system.Wait<ExtensionStatusEventArgs>(e => e.Connected && e.ConnectedNum == "6025550000"));
			Step(() => LorritorOperator.PutInQueue(call.LineNumber, call.CallID), call.CallID, LorritorOperatorCallState.InOperatorQueue);
			Step(() => LorritorOperator.RemoveQueue(call.LineNumber, call.CallID), call.CallID, LorritorOperatorCallState.RemovedFromQueue);
			Step(() => LorritorOperator.Hold(call.LineNumber, call.CallID, false), call.CallID, LorritorOperatorCallState.OnHold);
			Assert.NotNull(system.Wait<HoldingCallsEventArgs>(e => e.HeldCallList.Count == 1 && !e.ExclusiveHold));
			Step(() => LorritorOperator.RetieveHold(call.LineNumber, call.CallID, false), call.CallID, LorritorOperatorCallState.RemovedFromHold);
			Step(() => LorritorOperator.Hold(call.LineNumber, call.CallID, true), call.CallID, LorritorOperatorCallState.OnExclusiveHold);
			// A blind transfer from exclusive hold ends with the call Handled, after which 104 is
			// expected to be connected to the caller.
			Step(() => LorritorOperator.HoldBlindTransfer(call.LineNumber, call.CallID, "104"), call.CallID, LorritorOperatorCallState.Handled);
			// Read under the data lock because Connected is first checked for null and then
			// dereferenced.
			Assert.True(system.Run.WaitFor(() => { lock (system.Run.StandIn.Data) return system.Extension("104").Connected != null && system.Extension("104").Connected.Number == "6025550000"; }, 10));

			// a second call: queued, then transferred from the queue; a third one transferred at once
			Assert.True(system.Run.StandIn.Ring("100", "6235550001", "SECOND"));
			// The second and third calls are picked out by caller name alone, so their first
			// broadcast matches whatever its state.
			CallStateNotificationEventArg second = system.Wait<CallStateNotificationEventArg>(e => e.CidName == "SECOND");
			Step(() => LorritorOperator.PutInQueue(second.LineNumber, second.CallID), second.CallID, LorritorOperatorCallState.InOperatorQueue);
			Step(() => LorritorOperator.InQueueBlindTransfer(second.LineNumber, second.CallID, "105"), second.CallID, LorritorOperatorCallState.Handled);
			Assert.True(system.Run.StandIn.Ring("100", "6235550002", "THIRD"));
			CallStateNotificationEventArg third = system.Wait<CallStateNotificationEventArg>(e => e.CidName == "THIRD");
			Step(() => LorritorOperator.Transfer(third.LineNumber, third.CallID, "103"), third.CallID, LorritorOperatorCallState.Handled);
			// Both transfers are confirmed together by 103 and 105 each having a connection.
			Assert.True(system.Run.WaitFor(() => system.Extension("103").Connected != null && system.Extension("105").Connected != null, 10));
		}

		private static void Step(ThreadStart action, string callId, LorritorOperatorCallState state)
		{
			// Clearing before the action means an older broadcast for the same call and state
			// cannot satisfy the wait.
			system.Clear();
			action();
			Assert.NotNull(system.Wait<CallStateNotificationEventArg>(e => e.CallID == callId && e.OperaterCallState == state));
		}

		[Fact]
		public void EmulatorRoutesMessagesToTheSwitchAndFromIt()
		{
			domain.Run(EmulatorRoutesMessagesToTheSwitchAndFromItJob);
		}

		private static void EmulatorRoutesMessagesToTheSwitchAndFromItJob()
		{
			system.Idle();
			// The incoming port comes from FreeUdpPort so the view can bind it; outPort is read
			// from the emulator socket after it is bound to port 0.
			int inPort = FreeUdpPort(), outPort;
			using (UdpClient emulator = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			using (AndroidEmulatorView view = new AndroidEmulatorView())
			{
				// The emulator side is a UdpClient on loopback; its own port is where the view
				// sends the routed messages.
				outPort = ((IPEndPoint)emulator.Client.LocalEndPoint).Port;
				// The view's controls and click handlers are private, so reflection drives them in
				// order: listening port, start, destination port, then connect.
				SetText(view, "textBoxIncomingPort", inPort.ToString());
				Click(view, "buttonStartStop_Click");
				SetText(view, "textBoxOutgoingPort", outPort.ToString());
				Click(view, "buttonConnectSend_Click");
				((CheckBox)Field(view, "checkBoxRouteFromSwitch")).Checked = true;

				// a key press from the emulator reaches the switch: DND for 100
				byte[] message = Encoding.ASCII.GetBytes("\0\0\0\0\u0001MSG_BEG\0VSP\0MSG_TYP\0220\0EXT\0100\0PW\0x\0KEY_COD\020~\0MSG_END\0VSP\0");
				// The datagram goes to the port the view listens on; extension 100's Dnd flag
				// turning on in the StandIn's data shows that the view forwarded it to the switch.
				emulator.Send(message, message.Length, new IPEndPoint(IPAddress.Loopback, inPort));
				Assert.True(system.Run.WaitFor(() => system.Extension("100").Dnd, 15), system.Run.Output);

				// routed from the switch: the messages that follow and the port status come out at the emulator
				emulator.Client.ReceiveTimeout = 15000;
				IPEndPoint from = null;
				List<string> received = new List<string>();
				// Reads datagrams until one contains a type 211 message and another, longer than
				// four characters, has VspMsgType.PortUpdate as its character at index 4.
				while (!received.Exists(m => m.Contains("MSG_TYP\0211\0")) || !received.Exists(m => m.Length > 4 && m[4] == (char)VspMsgType.PortUpdate))
				{
					received.Add(Encoding.ASCII.GetString(emulator.Receive(ref from)));
				}
				// At least one routed message must carry a MODE value beginning 001 after the DND
				// change.
				Assert.Contains(received, m => m.Contains("MODE\0" + "001"));

				((CheckBox)Field(view, "checkBoxRouteFromSwitch")).Checked = false;
				// Routing is switched off and the listener stopped before the using blocks dispose
				// the view and the socket.
				Click(view, "buttonStartStop_Click");
			}
			// DND is toggled back through the keys so later jobs find 100 with DND off.
			LorritorKeysFeatures.MuteDND();
			Assert.True(system.Run.WaitFor(() => !system.Extension("100").Dnd, 15));
		}

		internal static int FreeUdpPort()
		{
			// Binding to port 0 lets the operating system pick a free port; the port is released
			// when the client is disposed, and the caller binds it again.
			using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				return ((IPEndPoint)client.Client.LocalEndPoint).Port;
			}
		}

		private static Control Field(Control view, string name)
		{
			// Finds an instance field by name, whether public or not; for an unknown name GetField
			// returns null and the GetValue call throws NullReferenceException.
			return (Control)view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(view);
		}

		private static void SetText(Control view, string name, string text)
		{
			Field(view, name).Text = text;
		}

		private static void Click(Control view, string handler)
		{
			// Calls a non-public instance handler with the view as sender and EventArgs.Empty, as
			// a button click would.
			view.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { view, EventArgs.Empty });
		}

		#endregion
	}

	/// <summary>
	/// The branches of 003's parsers of what the switch sends, and the stand-in's operator broadcast
	/// read the way the service reads it.
	/// </summary>
	public class CallsParserTests
	{

		/// <summary>
		/// Builds a Passthrough message with the given pairs between the MSG_BEG and MSG_END pairs;
		/// the arguments alternate key and value, so an odd count makes pairs[i + 1] throw
		/// IndexOutOfRangeException.
		/// </summary>
		private static VspMessage Message(params string[] pairs)
		{
			VspMessage message = new VspMessage(VspMsgType.Passthrough);
			message.AddMessagePair("MSG_BEG", "VSP");
			for (int i = 0; i < pairs.Length; i += 2)
			{
				message.AddMessagePair(pairs[i], pairs[i + 1]);
			}
			message.AddMessagePair("MSG_END", "VSP");
			return message;
		}

		[Fact]
		public void ExtensionStatusReadsEachFlagOnlyWhenStateIsLongEnough()
		{
			ExtensionStatusEventArgs status = new ExtensionStatusEventArgs();
			// STATE holds one digit per flag, and its eighth character selects the hook device:
			// here '2' gives OffHookHandSet, while "00000000" below gives speaker and '9' falls
			// back to OnHook.
			Assert.True(status.InitializeMessage(Message("CALL_ID", "7", "STATE", "1111111211111111", "VOL", "5~3~7", "OFFH_TIME", "42",
				"CONN_TO", "ANN", "CONN_TO_NUM", " 555 ", "CONF_HOST_EXT", "100", "EXT_HOLD_NUM", "101", "CONF_MEM_CNT", "2")));
			Assert.Equal("7", status.CurrentCallID);
			Assert.True(status.HookStatus && status.Dialing && status.Connected && status.Conference && status.Ringing && status.VmButtonPressed && status.VmPlayPressed);
			Assert.Equal(OffHookMode.OffHookHandSet, status.ExtHookMode);
			Assert.True(status.ServiceObserve && status.RecordingMemo && status.RecordingConversation && status.RecordingMonitorMode && status.CallLogPrivacyAllowed);
			Assert.True(status.BackgroundAnnounceReady && status.BackgroundAnnounceActive && status.ExtensionHold);
			Assert.Equal(new int[] { 5, 3, 7 }, new int[] { status.VolumeSpeaker, status.VolumeHandset, status.VolumeHeadset });
			Assert.Equal(42, status.OffHookTime);
			// The connected number " 555 " is trimmed to 555.
			Assert.Equal("555", status.ConnectedNum);
			Assert.Equal(2, status.ConferenceCount);

			// 8 characters: the flags of 5.6 and later stay as they were; an unknown device digit is OnHook
			status = new ExtensionStatusEventArgs();
			// A non-numeric OFFH_TIME or CONF_MEM_CNT leaves that value at 0, and VOL with only
			// two parts leaves VolumeSpeaker at 0.
			Assert.True(status.InitializeMessage(Message("STATE", "10000009", "VOL", "1~2", "OFFH_TIME", "x", "CONF_MEM_CNT", "many")));
			Assert.True(status.HookStatus);
			Assert.Equal(OffHookMode.OnHook, status.ExtHookMode);
			Assert.Equal(0, status.VolumeSpeaker);
			Assert.Equal(0, status.OffHookTime);
			Assert.Equal(0, status.ConferenceCount);

			// fewer than 8: no flag at all; the speaker digit 0
			Assert.True(status.InitializeMessage(Message("STATE", "1111111")));
			Assert.False(status.HookStatus);
			Assert.True(status.InitializeMessage(Message("STATE", "00000000")));
			Assert.Equal(OffHookMode.OffHookSpeaker, status.ExtHookMode);
			Assert.False(status.InitializeMessage(null));
		}

		[Fact]
		public void LcdNeedsLengthAndStartAndKeepsTheOldTextOtherwise()
		{
			LCDChangedEventArgs lcd = new LCDChangedEventArgs();
			// LCD text, START and LENGTH are all read, and START and LENGTH are parsed as
			// integers.
			Assert.True(lcd.InitializeMessage(Message("LCD", "HELLO", "START", "16", "LENGTH", "16")));
			Assert.Equal("HELLO", lcd.Message);
			Assert.Equal(16, lcd.Start);
			Assert.Equal(16, lcd.Length);

			// A non-numeric START or a missing LENGTH makes the call return false, and Message
			// keeps the text from the last accepted message.
			Assert.False(lcd.InitializeMessage(Message("LCD", "OTHER", "START", "x", "LENGTH", "16")));
			Assert.False(lcd.InitializeMessage(Message("LCD", "OTHER", "START", "0")));
			Assert.Equal("HELLO", lcd.Message);
		}

		[Fact]
		public void ConferenceMembersComeInNameCallIdPairsAndNumbersByPosition()
		{
			ConferenceStatusEventArgs conference = new ConferenceStatusEventArgs();
			// After the leading u, CONF_ST entries come in name and call-id pairs, and a pair with
			// an empty name is skipped, so three pairs give two members. Numbers are assigned by
			// member position: split on ~, the value gives "", 201, 555, 999, so the first member
			// gets 201, the second gets 555, and 999 goes unused.
			Assert.True(conference.InitializeMessage(Message("CONF_ST", "u~ANN~11~~12~BOB~13", "CONF_MEM_NUMBERS", "~201~555~999")));
			Assert.Equal(2, conference.ConferenceList.Count);
			ConferenceMember ann = (ConferenceMember)conference.ConferenceList[0];
			ConferenceMember bob = (ConferenceMember)conference.ConferenceList[1];
			Assert.Equal("ANN 201 11", ann.ToString());
			Assert.Equal("BOB 555 13", bob.ToString());
			Assert.Equal(ConferenceMemberType.ConnectedMember, bob.ConferenceMemberStatus);

			// A CONF_ST holding only the leading field still returns true.
			Assert.True(new ConferenceStatusEventArgs().InitializeMessage(Message("CONF_ST", "u")));
		}

		[Fact]
		public void CallerIdKeepsFlagsWhoseValueIsNotANumber()
		{
			CallerIdEventArgs callerId = new CallerIdEventArgs();
			Assert.True(callerId.InitializeMessage(Message("CALL_ID", "9", "NAME", "ANN", "NUMBER", "5551234", "OFFH_TIME", "3", "RECALLED", "1", "CAMPEDON", "1", "CO", "4")));
			Assert.Equal("ANN", callerId.CallerName);
			Assert.Equal("5551234", callerId.CallerNumber);
			Assert.Equal(3, callerId.OffHookTime);
			Assert.True(callerId.Recall && callerId.CampedOn);
			Assert.Equal(4, callerId.CoLineNumber);

			// RECALLED 2 clears Recall; the non-numeric CAMPEDON and CO leave CampedOn and
			// CoLineNumber as the previous message set them, and CallID becomes empty because
			// CALL_ID is absent.
			Assert.True(callerId.InitializeMessage(Message("RECALLED", "2", "CAMPEDON", "x", "CO", "x")));
			Assert.False(callerId.Recall);
			Assert.True(callerId.CampedOn);
			Assert.Equal(4, callerId.CoLineNumber);
			Assert.Equal("", callerId.CallID);
		}

		[Theory]
		[InlineData("CF_EXT", CallFwdType.Extension)]
		[InlineData("CF_MB", CallFwdType.Mailbox)]
		[InlineData("CF_NUMBER", CallFwdType.External)]
		public void CallForwardTakesTheFirstOfExtensionMailboxNumber(string key, CallFwdType type)
		{
			CallForwardEventArgs forward = new CallForwardEventArgs();
			// For CF_EXT and CF_MB a CF_NUMBER pair follows, yet the type comes from the first key
			// and the number stays 201.
			List<string> pairs = new List<string> { key, "201" };
			if (key != "CF_NUMBER")
			{
				pairs.AddRange(new string[] { "CF_NUMBER", "5551234" });
			}
			Assert.True(forward.InitializeMessage(Message(pairs.ToArray())));
			Assert.Equal(type, forward.CallFwdType);
			Assert.Equal("201", forward.CallFwdNumber);
		}

		[Fact]
		public void CallForwardNoAnswerDependsOnTheFlagAndTheNumberLength()
		{
			CallForwardEventArgs forward = new CallForwardEventArgs();
			// ENABLED with the three-digit 201 gives NoAnswer, T with a seven-digit number gives
			// NoAnswerNumber, and DISABLED or a missing number gives None; CallFwdType stays None
			// throughout.
			Assert.True(forward.InitializeMessage(Message("CFNA", "ENABLED", "CFNA_NUMBER", "201")));
			Assert.Equal(CallFwdType.None, forward.CallFwdType);
			Assert.Equal("", forward.CallFwdNumber);
			Assert.Equal(CallFwdNAStatus.NoAnswer, forward.CallFwdNAStatus);
			Assert.True(forward.InitializeMessage(Message("CFNA", "T", "CFNA_NUMBER", "5551234")));
			Assert.Equal(CallFwdNAStatus.NoAnswerNumber, forward.CallFwdNAStatus);
			Assert.True(forward.InitializeMessage(Message("CFNA", "DISABLED", "CFNA_NUMBER", "201")));
			Assert.Equal(CallFwdNAStatus.None, forward.CallFwdNAStatus);
			Assert.True(forward.InitializeMessage(Message("CFNA", "ENABLED")));
			Assert.Equal(CallFwdNAStatus.None, forward.CallFwdNAStatus);
		}

		[Fact]
		public void HoldingCallsReadsStationsOutsideCallsAndExclusiveHoldsUpToATruncatedEntry()
		{
			HoldingCallsEventArgs holding = new HoldingCallsEventArgs();
			// After the leading u: a station entry EXT 101 with port 0010 and time 45; an outside
			// number with time x, which reads as zero; and an entry with flag E and port 0002 that
			// is an exclusive hold. The last entry, EXT 102~0011, has no time, so only three calls
			// are read.
			Assert.True(holding.InitializeMessage(Message("DATA", "u~EXT 101~0010~45~5551234~0001~x~CO~E~0002~7~EXT 102~0011")));
			Assert.Equal(3, holding.HeldCallList.Count);
			HeldCall station = (HeldCall)holding.HeldCallList[0];
			HeldCall outside = (HeldCall)holding.HeldCallList[1];
			HeldCall exclusive = (HeldCall)holding.HeldCallList[2];
			Assert.Equal("101", station.Number);
			Assert.Equal("", station.Name);
			Assert.Equal("0010", station.Port);
			Assert.Equal(TimeSpan.FromSeconds(45), station.Time);
			Assert.Equal("5551234", outside.Number);
			Assert.Equal(TimeSpan.Zero, outside.Time);
			Assert.Equal("CO ", exclusive.Name);
			Assert.Equal("0002", exclusive.Port);
			Assert.True(exclusive.ExclusiveHold);
			Assert.Equal(2, holding.SystemWideHolds);
			Assert.True(holding.ExclusiveHold);

			HoldingCallsEventArgs none = new HoldingCallsEventArgs();
			Assert.True(none.InitializeMessage(Message("DATA", "u")));
			// A message without a DATA pair is also accepted, and the list stays empty.
			Assert.True(none.InitializeMessage(Message("OTHER", "1")));
			Assert.Empty(none.HeldCallList);
		}

		[Fact]
		public void RingingListTypeIsTheFirstListPresent()
		{
			RingingExtensionsEventArgs ringing = new RingingExtensionsEventArgs();
			// When both are present, DEPT_LIST decides the type over CO_LIST; the values between
			// the ~ separators become NumbersList.
			Assert.True(ringing.InitializeMessage(Message("DEPT_LIST", "~20~", "CO_LIST", "~1~")));
			Assert.Equal(LorritorRingingExtensionEventType.Department, ringing.RingingExtensionEventType);
			Assert.Equal(new object[] { "20" }, ringing.NumbersList.ToArray());
			Assert.True(ringing.InitializeMessage(Message("EXT_LIST", "~101~~102~")));
			Assert.Equal(LorritorRingingExtensionEventType.Extension, ringing.RingingExtensionEventType);
			Assert.Equal(new object[] { "101", "102" }, ringing.NumbersList.ToArray());
			Assert.True(ringing.InitializeMessage(Message("CO_LIST", "~3~")));
			Assert.Equal(LorritorRingingExtensionEventType.COLine, ringing.RingingExtensionEventType);

			// With no known list the call returns false, keeps the previous type and leaves
			// NumbersList empty.
			Assert.False(ringing.InitializeMessage(Message("OTHER", "~4~")));
			Assert.Equal(LorritorRingingExtensionEventType.COLine, ringing.RingingExtensionEventType);
			Assert.Empty(ringing.NumbersList);
		}

		[Fact]
		public void StationStatusAndSystemConfigComeFromTheServiceNotTheMessage()
		{
			StationStatusEventArg station = new StationStatusEventArg();
			SystemConfigEventArg config = new SystemConfigEventArg();
			// Neither parser reads the message: both return true, even for null, and StationStatus
			// and SystemConfig stay null.
			Assert.True(station.InitializeMessage(Message("STATUS", "1")));
			Assert.True(config.InitializeMessage(null));
			Assert.Null(station.StationStatus);
			Assert.Null(config.SystemConfig);
		}

		[Fact]
		public void DateTimeNeedsTwoDigitMonthAndDayAndKeepsItsDefaultOtherwise()
		{
			DateTimeEventArg date = new DateTimeEventArg();
			// DATE and TIME are ~-separated fields; the hour may be a single digit, but month and
			// day must have two.
			Assert.True(date.InitializeMessage(Message("DATE", "~03~07~2014", "TIME", "~9~05~00")));
			Assert.Equal(new DateTime(2014, 3, 7, 9, 5, 0), date.DateTime);

			DateTimeEventArg bad = new DateTimeEventArg();
			DateTime before = bad.DateTime;
			// A one-digit month, or a DATE without its year, still returns true but leaves
			// DateTime at its default.
			Assert.True(bad.InitializeMessage(Message("DATE", "~3~07~2014", "TIME", "~9~05~00")));
			Assert.Equal(before, bad.DateTime);
			Assert.True(bad.InitializeMessage(Message("DATE", "~03~07", "TIME", "~9~05~00")));
			Assert.Equal(before, bad.DateTime);
		}

		[Fact]
		public void CurrentModeNeedsSixCharactersAndSetsTheLaterFlagsOnly()
		{
			CurrentModeEventArgs mode = new CurrentModeEventArgs();
			// Five characters are refused, and Dnd stays false.
			Assert.False(mode.InitializeMessage(Message("MODE", "01102")));
			Assert.False(mode.Dnd);
			Assert.True(mode.InitializeMessage(Message("MODE", "0110210")));
			Assert.True(mode.Mute && mode.Dnd && !mode.DayNightModeAuthorized && mode.VoiceMailMonitorMode);
			Assert.Equal(LorritorDayNightMode.Day, mode.LorritorDayNightMode);
			// With eight characters the later flags QuickSwitchReady and PersonalGreetingReminder
			// are read as well.
			Assert.True(mode.InitializeMessage(Message("MODE", "00019011")));
			Assert.Equal(LorritorDayNightMode.Day, mode.LorritorDayNightMode);
			Assert.True(mode.QuickSwitchReady && mode.PersonalGreetingReminder);
			Assert.True(mode.InitializeMessage(Message("MODE", "00016000")));
			Assert.Equal(LorritorDayNightMode.Holiday, mode.LorritorDayNightMode);
			Assert.True(mode.QuickSwitchReady);
		}

		[Fact]
		public void OperatorBroadcastOfTheStandInCastsIntoOperatorData()
		{
			// The StandIn's GetOperatorCallMessage writes the message and the service's
			// DynamicCastHelper reads it back, so the two byte layouts are checked against each
			// other.
			PhoneSystemData data = PhoneSystemData.CreateDefault();
			StandInOperatorCall call = new StandInOperatorCall();
			call.Party = new StandInParty();
			call.Party.CallId = "70000";
			call.Party.CoLine = 3;
			call.Party.Number = "60255512345678";
			call.Party.Name = "ACME CORPORATION INC";
			call.State = LorritorOperatorCallState.OnExclusiveHold;
			byte[] message = new PhoneSystemStandIn(data).GetOperatorCallMessage(call);

			OperatorData operatorData = new OperatorData();
			// The char arrays are sized to the field widths, 12 for the number and 16 for the
			// name, before the cast fills them.
			operatorData.cidNumber = new char[12];
			operatorData.cidName = new char[16];
			operatorData = (OperatorData)DynamicCastHelper.CastIntoFields(operatorData, message, CastOptions.ReverseWord);
			Assert.Equal((byte)VspMsgType.OperatorData, operatorData.vspType);
			Assert.Equal(new byte[] { 127, 0, 0, 1 }, new byte[] { operatorData.ip1, operatorData.ip2, operatorData.ip3, operatorData.ip4 });
			// The call ID is spread over four bytes, high byte first: 70000 is 0x00011170, giving
			// bytes 0, 1, 17 and 112.
			Assert.Equal(70000, (operatorData.callID1 << 24) + (operatorData.callID2 << 16) + (operatorData.callID3 << 8) + operatorData.callID4);
			Assert.Equal(3, operatorData.lineNumber);
			Assert.Equal((short)LorritorOperatorCallState.OnExclusiveHold, operatorData.callState);
			Assert.Equal(1, operatorData.tenantID);
			// Department is compared in hex, so the value 0x20 reads as "20".
			Assert.Equal("20", operatorData.department.ToString("X"));
			// the number and name fields: 12 and 16 bytes from byte 25, NUL-padded
			Assert.Equal("602555123456", System.Text.Encoding.ASCII.GetString(message, 25, 12));
			Assert.Equal("ACME CORPORATION", System.Text.Encoding.ASCII.GetString(message, 37, 16));
			Assert.Equal(53, message.Length);
		}
	}

	/// <summary>
	/// The jobs run a system of their own on a free port prefix, which other tests choosing theirs at
	/// the same time could take: they run alone.
	/// </summary>
	[CollectionDefinition("Calls", DisableParallelization = true)]
	public class CallsCollection
	{
	}
}

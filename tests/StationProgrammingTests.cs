/*
 * Checks the station-programming settings classes in two ways. StationProgrammingTests runs each
 * job of ProgrammingSystem in an application domain of its own. There it starts BrivaZo.exe /app
 * against the PhoneSystemStandIn run from BrivaZoRunTests, registers as a client, and for each
 * settings class refreshes, changes fields, commits and waits for an answer holding the saved
 * values, also checking what PhoneSystemStandIn kept for extension 100.
 * StationProgrammingRulesTests works without processes: Rules builds a CoreTelephony object by
 * reflection on a SQLite database, takes the messages UpdateStationProgrammingData queues, hands
 * them to PhoneSystemStandIn, and feeds its answers back through ProcessUserProgramming, checking
 * the field layouts on the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using Lorritor.CoreServices.BrivaZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.Stubs.PhoneSystem;
using Xunit;
using static Lorritor.Tests.BrivaZoTests;

namespace Lorritor.Tests
{
	/// <summary>
	/// Station programming: each 003 class's round trip through BrivaZo.exe /app and the
	/// phone-system stand-in (BrivaZoRunTests' ServiceRun): Refresh asks with FUNC n, the answer comes back
	/// as a StationProgrammingEvent, Commit saves and the next answer holds what was saved. The client
	/// side runs in an application domain of its own (see ClientAppDomain).
	/// </summary>
	[Collection("ElroZoTapi client")]
	public class StationProgrammingTests : IClassFixture<ClientAppDomain<StationProgrammingTests.ProgrammingSystem>>
	{
		/// <summary>
		/// The class fixture is shared by the eight tests of the class, so the service started by
		/// ProgrammingSystem serves all of the jobs.
		/// </summary>
		private readonly ClientAppDomain<ProgrammingSystem> client;

		public StationProgrammingTests(ClientAppDomain<ProgrammingSystem> client)
		{
			this.client = client;
		}

		[Fact]
		public void ManageGreetingsRenameDefaultRecordPlayAndDelete()
		{
			// Each test names a public method of ProgrammingSystem by string, and that method runs
			// in the client's domain.
			client.System.Job("ManageGreetingsJob");
		}

		[Fact]
		public void GeneralStationSettingsReminderAndOptions()
		{
			client.System.Job("GeneralStationSettingsJob");
		}

		[Fact]
		public void PasswordSecurityNewPasswordAndLevel()
		{
			client.System.Job("PasswordSecurityJob");
		}

		[Fact]
		public void StationAudiblesToneVolumeMessageRingAndTest()
		{
			client.System.Job("StationAudiblesJob");
		}

		[Fact]
		public void MessageNotificationReachMeTwinningAndEmail()
		{
			client.System.Job("MessageNotificationJob");
		}

		[Fact]
		public void PresenceManagementTagsQuietTimesAndCellPhone()
		{
			client.System.Job("PresenceManagementJob");
		}

		[Fact]
		public void DssKeysOfThePhoneAndConsoles()
		{
			client.System.Job("DssKeysJob");
		}

		[Fact]
		public void FindMeFollowMeEntries()
		{
			client.System.Job("FindMeFollowMeJob");
		}

		/// <summary>
		/// The stand-in (with two DSS consoles, unified messaging for 100 and one-second greetings) and
		/// the service, every station-programming event written down, and the jobs.
		/// </summary>
		public class ProgrammingSystem : ClientEvents, IDisposable
		{

			public ProgrammingSystem()
			{
				// Sets up extension 100 in PhoneSystemStandIn's data with unified messaging and
				// one-second greetings, then starts the service and waits, with a limit of 30, for
				// at least one LcdDisplay; the run's output becomes the failure message.
				Run = new BrivaZoRunTests.ServiceRun(true);
				Run.StandIn.Data.Features = "TTTFF";
				Run.StandIn.Data.GreetingSeconds = 1;
				Extension().UnifiedMessaging = true;
				Run.StartService("/app");
				Assert.True(Run.WaitFor(() => Run.Count("LcdDisplay") >= 1, 30), Run.Output);

				// Registers this domain as a client at the run's server port.
				BrivaZoRunTests.RegisterAsClient(Run.ServerPort, "StationProgrammingTests");

				// Events of all three kinds are passed to Add, which records them in the list that
				// Wait and Clear work on.
				ElroZoTapi.StationProgrammingEvent += Add;
				ElroZoTapi.ExtensionStatusChanged += Add;
				FindMeFollowMe.FindMeFollowMeNotificationEvent += Add;
			}


			/// <summary>
			/// These overloads match each event's delegate type and hand the arguments on as plain
			/// objects.
			/// </summary>
			private void Add(StationProgrammingEventArgs e) { Add((object)e); }
			private void Add(ExtensionStatusEventArgs e) { Add((object)e); }
			private void Add(FindMeFollowMeNotificationEventArg e) { Add((object)e); }



			/// <summary>The settings of this notification type that pass, once they come (a failed assertion if they do not).</summary>
			public T Settings<T>(PribeLorNotificationType type, Predicate<T> passes) where T : StationProgrammingBase
			{
				// The notification type is checked first, and && stops there on a mismatch, so the
				// cast to T runs only on events of the requested type.
				StationProgrammingEventArgs e = Wait<StationProgrammingEventArgs>(a => a.PribeLorNotificationType == type && passes((T)a.StationProgrammingBase));
				// A null result means no matching event came within the wait; the run's output is
				// added to the message.
				Assert.True(e != null, type + " as expected, " + Run.Output);
				return (T)e.StationProgrammingBase;
			}

			public StandInExtension Extension()
			{
				// Extension 100 as PhoneSystemStandIn keeps it, used to check what a commit
				// changed on that side.
				return Run.StandIn.Data.FindExtension("100");
			}

			public bool Received(string request)
			{
				lock (Run.StandIn.Data)
				{
					return Run.StandIn.StationProgrammingReceived.Contains(request);
				}
			}

			public void Dispose()
			{
				// Undoes the constructor in reverse: handlers are removed first, then the client
				// registration, then the run is disposed.
				ElroZoTapi.StationProgrammingEvent -= Add;
				ElroZoTapi.ExtensionStatusChanged -= Add;
				FindMeFollowMe.FindMeFollowMeNotificationEvent -= Add;
				ElroZoTapi.UnregisterClient();
				Run.Dispose();
			}

			public void ManageGreetingsJob()
			{
				// Clearing the recorded events before each request means that Wait can only match
				// an answer sent after it.
				Clear();
				ManageGreetings.Refresh();
				ManageGreetings greetings = Settings<ManageGreetings>(PribeLorNotificationType.ManageGreeting, g => true);
				Assert.True(greetings.Greeting1Active);

				// rename (the view cuts names to 64 characters) and set the default
				string name = new string('n', 64);
				greetings.Greeting2Name = name;
				greetings.DefaultRecording = 2;
				Clear();
				greetings.Commit();
				Settings<ManageGreetings>(PribeLorNotificationType.ManageGreeting, g => g.DefaultRecording == 2 && g.Greeting2Name == name && g.Greeting1Name == "Greeting 1");
				// The default greeting kept by PhoneSystemStandIn follows the commit.
				Assert.Equal(2, Extension().DefaultGreeting);

				// record greeting 3: the station goes off hook; Stop (Release) ends it, and it is recorded
				Clear();
				ManageGreetings.Record(3);
				Assert.True(Wait<ExtensionStatusEventArgs>(e => e.ExtHookMode != OffHookMode.OnHook) != null, Run.Output);
				// PhoneSystemStandIn records the request as "Record 3".
				Assert.True(Received("Record 3"));
				// Stop ends the recording: the extension goes back on hook, and the next settings
				// show greeting 3 as active.
				ManageGreetings.Stop();
				Assert.NotNull(Wait<ExtensionStatusEventArgs>(e => e.ExtHookMode == OffHookMode.OnHook));
				Settings<ManageGreetings>(PribeLorNotificationType.ManageGreeting, g => g.Greeting3Active);

				// play it: it ends by itself
				Clear();
				ManageGreetings.Play(3);
				// Playback takes the station off hook and back on hook without any Stop call.
				Assert.NotNull(Wait<ExtensionStatusEventArgs>(e => e.ExtHookMode != OffHookMode.OnHook));
				Assert.NotNull(Wait<ExtensionStatusEventArgs>(e => e.ExtHookMode == OffHookMode.OnHook));
				Assert.True(Received("Play 3"));

				// delete it
				Clear();
				ManageGreetings.Delete(3);
				Settings<ManageGreetings>(PribeLorNotificationType.ManageGreeting, g => !g.Greeting3Active && g.Greeting1Active);
				// After Delete(3), PhoneSystemStandIn no longer has greeting 3.
				Assert.False(Extension().Greeting3);

				// asked again: what was saved
				Clear();
				// A new Refresh must return what the earlier commits saved: the rename, the
				// default 2 and greeting 3 deleted.
				ManageGreetings.Refresh();
				Settings<ManageGreetings>(PribeLorNotificationType.ManageGreeting, g => g.DefaultRecording == 2 && g.Greeting2Name == name && !g.Greeting3Active);
			}

			public void GeneralStationSettingsJob()
			{
				Clear();
				GeneralStationSettings.Refresh();
				GeneralStationSettings settings = Settings<GeneralStationSettings>(PribeLorNotificationType.GeneralStation, s => true);
				Assert.Equal(LorritorPersonalGreetingReminderType.Disabled, settings.ReminderType);

				foreach (LorritorPersonalGreetingReminderType type in new LorritorPersonalGreetingReminderType[] {
					LorritorPersonalGreetingReminderType.DateTime, LorritorPersonalGreetingReminderType.Hours, LorritorPersonalGreetingReminderType.Disabled })
				{
					// Hours per type: 0 for Disabled, 26 for DateTime and 500 for Hours. The flags
					// below also depend on the type, so each round changes something.
					int hours = type == LorritorPersonalGreetingReminderType.Disabled ? 0 : type == LorritorPersonalGreetingReminderType.DateTime ? 26 : 500;
					settings.ReminderType = type;
					settings.GreetingReminder = hours;
					settings.CallWaiting = type != LorritorPersonalGreetingReminderType.Disabled;
					settings.BackAnnounce = true;
					settings.OutsideDTPref = type == LorritorPersonalGreetingReminderType.Hours;
					settings.HandsFree = true;
					settings.MessageMon = type == LorritorPersonalGreetingReminderType.DateTime;
					Clear();
					settings.Commit();
					// Waits, with a limit of 10, until the kept GreetingReminder has the new
					// hours, so the Refresh after it reads the saved value.
					Assert.True(Run.WaitFor(() => Extension().GreetingReminder == hours, 10));
					Clear();
					GeneralStationSettings.Refresh();
					// The answer is matched on both type and hours, so the answer from the
					// previous round cannot match.
					settings = Settings<GeneralStationSettings>(PribeLorNotificationType.GeneralStation, s => s.ReminderType == type && s.GreetingReminder == hours);
					Assert.Equal(type != LorritorPersonalGreetingReminderType.Disabled, settings.CallWaiting);
					Assert.True(settings.BackAnnounce);
					Assert.Equal(type == LorritorPersonalGreetingReminderType.Hours, settings.OutsideDTPref);
					Assert.True(settings.HandsFree);
					Assert.Equal(type == LorritorPersonalGreetingReminderType.DateTime, settings.MessageMon);
				}
			}

			public void PasswordSecurityJob()
			{
				Clear();
				PasswordSecurity.Refresh();
				PasswordSecurity security = Settings<PasswordSecurity>(PribeLorNotificationType.PasswordSecurity, s => true);
				Assert.Equal("1234", security.Password);

				foreach (LorritorPasswordSecurityLevel level in new LorritorPasswordSecurityLevel[] {
					LorritorPasswordSecurityLevel.RemoteAccessPassword, LorritorPasswordSecurityLevel.AllAccessPassword, LorritorPasswordSecurityLevel.NoPassword })
				{
					// Passwords per level: 42 for remote access, 98765432 for all access and 1234
					// for no password. The last round restores 1234, the password read at the
					// start, for the jobs that follow on the shared fixture.
					string password = level == LorritorPasswordSecurityLevel.NoPassword ? "1234" : level == LorritorPasswordSecurityLevel.AllAccessPassword ? "98765432" : "42";
					security.Password = password;
					security.LorritorPasswordSecurityLevel = level;
					Clear();
					security.Commit();
					security = Settings<PasswordSecurity>(PribeLorNotificationType.PasswordSecurity, s => s.Password == password && s.LorritorPasswordSecurityLevel == level);
					Assert.Equal(password, Extension().Password);
					Assert.Equal((int)level, Extension().PasswordSecurityLevel);
					// the service goes on as the extension with its new password
					Assert.Equal(password, ElroZoTapi.GetExtensionSettings().Password);
				}
			}

			public void StationAudiblesJob()
			{
				Clear();
				StationAudibles.Refresh();
				StationAudibles audibles = Settings<StationAudibles>(PribeLorNotificationType.StationAudibles, s => true);
				audibles.LorritorStationAudibleType = LorritorStationAudibleType.FastLow;
				audibles.RingVolume = 5;
				audibles.MessageRing = true;
				Clear();
				audibles.Commit();
				Settings<StationAudibles>(PribeLorNotificationType.StationAudibles, s => s.LorritorStationAudibleType == LorritorStationAudibleType.FastLow && s.RingVolume == 5 && s.MessageRing);

				// Volume 0 and message ring off are committed. The extension's RingTone stays 5,
				// which is how FastLow is sent (see the FUNC 4 rule below).
				audibles.RingVolume = 0;
				audibles.MessageRing = false;
				Clear();
				audibles.Commit();
				Settings<StationAudibles>(PribeLorNotificationType.StationAudibles, s => s.RingVolume == 0 && !s.MessageRing);
				Assert.Equal(5, Extension().RingTone);

				StationAudibles.TestTone(4, LorritorStationAudibleType.HighTone);
				// TestTone(4, HighTone) reaches the phone system as PlayTone 3~4~: the tone's code
				// 3 first, then the 4.
				Assert.True(Run.WaitFor(() => Received("PlayTone 3~4~"), 10));
			}

			public void MessageNotificationJob()
			{
				Clear();
				MessageNotification.Refresh();
				MessageNotification notification = Settings<MessageNotification>(PribeLorNotificationType.MessageNotification, s => true);
				Assert.Equal(LorritorMessageDelieveryOption.None, notification.MessageDelieveryOption);

				// reach me, twinning to an extension, unified messaging
				notification.MessageDelieveryOption = LorritorMessageDelieveryOption.CallThenPage;
				notification.UrgentMessagesOnly = true;
				notification.NotificationPhone = "95551234";
				notification.NotificationPager = "95559876";
				notification.TwinningEnabled = true;
				notification.TwinningExtension = true;
				notification.TwinningNumber = "101";
				notification.UseMainEmail = true;
				notification.MainEmailAddress = "ann@example.com";
				notification.MainEmailAttachment = true;
				notification.AlternateEmailAddress = "ann@example.org";
				Clear();
				notification.Commit();
				// The answer is waited for by delivery option only. The other fields are then
				// asserted one by one, so a failure names the field.
				notification = Settings<MessageNotification>(PribeLorNotificationType.MessageNotification, s => s.MessageDelieveryOption == LorritorMessageDelieveryOption.CallThenPage);
				Assert.True(notification.UrgentMessagesOnly);
				Assert.Equal("95551234", notification.NotificationPhone);
				Assert.Equal("95559876", notification.NotificationPager);
				Assert.True(notification.TwinningEnabled);
				Assert.True(notification.TwinningExtension);
				Assert.Equal("101", notification.TwinningNumber);
				Assert.True(notification.UseMainEmail);
				// The alternate e-mail is reported as not in use while the main one is.
				Assert.False(notification.UseAlternateEmail);
				Assert.Equal("ann@example.com", notification.MainEmailAddress);
				Assert.True(notification.MainEmailAttachment);
				Assert.Equal("ann@example.org", notification.AlternateEmailAddress);
				Assert.False(notification.AlternateEmailAttachment);

				// twinning to an outside number, the alternate e-mail
				notification.MessageDelieveryOption = LorritorMessageDelieveryOption.CallOnly;
				notification.UrgentMessagesOnly = false;
				notification.TwinningExtension = false;
				notification.TwinningNumber = "715551234";
				notification.UseMainEmail = false;
				notification.AlternateEmailAttachment = true;
				Clear();
				notification.Commit();
				notification = Settings<MessageNotification>(PribeLorNotificationType.MessageNotification, s => s.MessageDelieveryOption == LorritorMessageDelieveryOption.CallOnly);
				Assert.False(notification.UrgentMessagesOnly);
				Assert.True(notification.TwinningEnabled);
				Assert.False(notification.TwinningExtension);
				Assert.Equal("715551234", notification.TwinningNumber);
				// Once the main e-mail is turned off, the answer reports the alternate one as in
				// use, although UseAlternateEmail was never set.
				Assert.True(notification.UseAlternateEmail);
				Assert.True(notification.AlternateEmailAttachment);

				// twinning off
				notification.TwinningEnabled = false;
				notification.TwinningNumber = "";
				Clear();
				notification.Commit();
				notification = Settings<MessageNotification>(PribeLorNotificationType.MessageNotification, s => !s.TwinningEnabled);
				Assert.Equal("", notification.TwinningNumber);
				// The main address is still kept after it is no longer in use.
				Assert.Equal("ann@example.com", notification.MainEmailAddress);
			}

			public void PresenceManagementJob()
			{
				Clear();
				PresenceManagement.Refresh();
				PresenceManagement presence = Settings<PresenceManagement>(PribeLorNotificationType.PresenceManagement, s => true);
				// The quiet times hold one entry per day, Monday to Sunday (see the FUNC 7 rule
				// below), with "Normal" where nothing is set, so index 6 is Sunday.
				Assert.Equal("Normal", presence.StartQuiet[6]);
				Assert.False(presence.IsBluetoothLinked());

				presence.TagInNotificationType = LorritorNotificationType.Phone;
				presence.TagInGreeting = 2;
				presence.TagOutNotificationType = LorritorNotificationType.CallForward;
				presence.TagOutGreeting = 3;
				presence.TagOutCallForward = true;
				presence.CallForwardPhone = "95551234";
				// Monday gets a quiet period from evening to morning, and Saturday (index 5) is
				// quiet all day; the other days stay Normal.
				presence.StartQuiet[0] = "09:00 PM";
				presence.EndQuiet[0] = "06:00 AM";
				presence.StartQuiet[5] = "Quiet";
				presence.EndQuiet[5] = "Quiet";
				presence.CellPin = "1234";
				presence.CellVMForward = true;
				presence.SharedCellLine = true;
				presence.AutoConnect = false;
				presence.DtmfPlayback = true;
				presence.RingTone = LorritorStationAudibleType.Slow;
				Clear();
				presence.Commit();
				presence = Settings<PresenceManagement>(PribeLorNotificationType.PresenceManagement, s => s.TagInNotificationType == LorritorNotificationType.Phone);
				Assert.Equal(2, presence.TagInGreeting);
				Assert.Equal(LorritorNotificationType.CallForward, presence.TagOutNotificationType);
				Assert.Equal(3, presence.TagOutGreeting);
				Assert.True(presence.TagOutCallForward);
				Assert.Equal("95551234", presence.CallForwardPhone);
				Assert.Equal(new string[] { "09:00 PM", "Normal", "Normal", "Normal", "Normal", "Quiet", "Normal" }, presence.StartQuiet);
				Assert.Equal(new string[] { "06:00 AM", "Normal", "Normal", "Normal", "Normal", "Quiet", "Normal" }, presence.EndQuiet);
				Assert.Equal("1234", presence.CellPin);
				Assert.True(presence.CellVMForward);
				Assert.True(presence.SharedCellLine);
				Assert.False(presence.AutoConnect);
				Assert.True(presence.DtmfPlayback);
				Assert.Equal(LorritorStationAudibleType.Slow, presence.RingTone);
				// Name was never set here; the answer fills it from the extension.
				Assert.Equal("Station 100", presence.Name);

				// a cell phone paired and unpaired
				Clear();
				// After pairing, the answer reports a linked cell phone named Cell 100. After
				// unpairing, the cell PIN is still kept.
				PresenceManagement.SendBluetoothPairing(true);
				presence = Settings<PresenceManagement>(PribeLorNotificationType.PresenceManagement, s => s.IsBluetoothLinked());
				Assert.Equal("Cell 100", presence.CellName);
				Clear();
				PresenceManagement.SendBluetoothPairing(false);
				Settings<PresenceManagement>(PribeLorNotificationType.PresenceManagement, s => !s.IsBluetoothLinked() && s.CellPin == "1234");
			}

			/// <summary>Each key as code=name, the name cut to this length.</summary>
			private static string Codes(ArrayList keys, int nameLength = 64)
			{
				List<string> codes = new List<string>();
				foreach (LorritorDSSKey key in keys)
				{
					string name = key.Name.Trim();
					codes.Add(key.GenerateCodeValue().Trim() + "=" + (name.Length > nameLength ? name.Substring(0, nameLength) : name));
				}
				return string.Join(",", codes);
			}

			public void DssKeysJob()
			{
				// the lists first, as FeatureKeysView asks: the service tells keys by them
				DynamicList.RefreshDynamicList(DynamicListType.ExtensionList, true);
				DynamicList.RefreshDynamicList(DynamicListType.DepartmentList, true);
				Clear();
				// The predicate waits until the fourth console's keys are present, not just the
				// phone's or the first console's.
				ElroZoTapi.RefreshDssKeys(true);
				LorritorDSSConsoles consoles = Settings<LorritorDSSConsoles>(PribeLorNotificationType.PhoneDSS, c => c.Console4Buttons.Count > 0);
				Assert.Equal(LorritorPhoneType.Phone24Keys, consoles.PhoneType);
				Assert.Equal(30, consoles.PhoneButtons.Count);
				Assert.Equal(30, consoles.Console1Buttons.Count);
				Assert.Equal(30, consoles.Console4Buttons.Count);
				// The first phone key is extension 101, as set in PhoneSystemStandIn's default
				// data.
				Assert.Equal("101", ((LorritorDSSKey)consoles.PhoneButtons[0]).CodeValue);
				Assert.Equal(LorritorDssKeyType.Extension, ((LorritorDSSKey)consoles.PhoneButtons[0]).LorritorDssKeyType);

				// keys swapped, placed and cleared on the phone and the consoles
				object first = consoles.PhoneButtons[0];
				consoles.PhoneButtons[0] = consoles.PhoneButtons[1];
				// Swapping keys 0 and 1 puts 102 first, which is checked on the kept extension at
				// the end.
				consoles.PhoneButtons[1] = first;
				consoles.PhoneButtons[29] = new LorritorDSSKey("Conference", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.Conference);
				// A blank key (Unknown type, spaces for name and code) clears key 2.
				consoles.PhoneButtons[2] = new LorritorDSSKey(" ", " ", LorritorDssKeyType.Unknown, LorritorFeatureKeyType.None);
				consoles.Console1Buttons[0] = new LorritorDSSKey("Station 105", "105", LorritorDssKeyType.Extension, LorritorFeatureKeyType.None);
				consoles.Console2Buttons[20] = new LorritorDSSKey("Sales", "20", LorritorDssKeyType.Department, LorritorFeatureKeyType.None);
				consoles.Console4Buttons[29] = new LorritorDSSKey("Headset", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.Headset);
				// the phone's keys are sent with names of 10 characters at most
				string phone = Codes(consoles.PhoneButtons, 10);
				string console1 = Codes(consoles.Console1Buttons);
				string console2 = Codes(consoles.Console2Buttons);
				string console4 = Codes(consoles.Console4Buttons);
				Clear();
				consoles.Commit();
				// The expected strings were built before the commit. The answer is compared with
				// the default 64-character cut, since the phone's names were already cut to 10.
				LorritorDSSConsoles saved = Settings<LorritorDSSConsoles>(PribeLorNotificationType.PhoneDSS, c => c.Console4Buttons.Count > 0);
				Assert.Equal(phone, Codes(saved.PhoneButtons));
				Assert.Equal(console1, Codes(saved.Console1Buttons));
				Assert.Equal(console2, Codes(saved.Console2Buttons));
				Assert.Equal(console4, Codes(saved.Console4Buttons));
				Assert.Equal(LorritorFeatureKeyType.Conference, ((LorritorDSSKey)saved.PhoneButtons[29]).LorritorFeatureKeyType);
				// PhoneSystemStandIn keeps the swap (102 first) and the new first key of console 1
				// (105).
				Assert.Equal("102", Extension().PhoneKeys[0].Code);
				Assert.Equal("105", Extension().Console1Keys[0].Code);
			}

			public void FindMeFollowMeJob()
			{
				Clear();
				FindMeFollowMe.RefreshCurrentFindMeFollowMe();
				// Matches any find-me notification. The extension starts with five entries and
				// type None.
				FindMeFollowMeNotificationEventArg current = Wait<FindMeFollowMeNotificationEventArg>(e => true);
				Assert.NotNull(current);
				FindMeFollowMe findMe = current.FindMeFollowMe;
				Assert.Equal(5, findMe.CurrentFindMeFollowMeDataItem.DataItems.Count);
				Assert.Equal(FindMeFollowMeType.None, findMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType);

				// a ranked list: the first two entries
				FindMeFollowMeDataItem cell = (FindMeFollowMeDataItem)findMe.CurrentFindMeFollowMeDataItem.DataItems[0];
				cell.Name = "Cell";
				cell.Number = "95551234";
				cell.Enabled = true;
				FindMeFollowMeDataItem home = (FindMeFollowMeDataItem)findMe.CurrentFindMeFollowMeDataItem.DataItems[1];
				home.Name = "Home";
				home.Number = "95559876";
				home.RingCount = 4;
				home.VMail = true;
				findMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType = FindMeFollowMeType.Rank;
				Clear();
				// Find-me entries are saved through UpdateStationProgrammingData directly; there
				// is no Commit on FindMeFollowMe.
				ElroZoTapi.UpdateStationProgrammingData(findMe);
				current = Wait<FindMeFollowMeNotificationEventArg>(e => e.FindMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType == FindMeFollowMeType.Rank);
				Assert.NotNull(current);
				FindMeFollowMeDataItem first = (FindMeFollowMeDataItem)current.FindMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[0];
				FindMeFollowMeDataItem second = (FindMeFollowMeDataItem)current.FindMeFollowMe.CurrentFindMeFollowMeDataItem.DataItems[1];
				Assert.Equal("Cell", first.Name);
				Assert.Equal("95551234", first.Number);
				Assert.True(first.Enabled);
				Assert.Equal("Home", second.Name);
				Assert.Equal(4, second.RingCount);
				Assert.True(second.VMail);
				// The third entry was not filled in, so it is kept in its unused form.
				Assert.Equal("~~~~~", Extension().FindMeEntries[2]);

				// none: all entries cleared
				current.FindMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType = FindMeFollowMeType.None;
				Clear();
				ElroZoTapi.UpdateStationProgrammingData(current.FindMeFollowMe);
				// Switching back to None must also come back in a notification.
				Assert.NotNull(Wait<FindMeFollowMeNotificationEventArg>(e => e.FindMeFollowMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType == FindMeFollowMeType.None));
			}
		}
	}

	/// <summary>
	/// The rules the round trips rest on, without the processes: each settings class saved by 004's
	/// UpdateStationProgrammingData (the SavePersonalSettings messages it queues, their fields), kept
	/// by the stand-in, answered by the stand-in and read back by 004's ProcessUserProgramming. 004's
	/// service object is made without its constructor and reached by reflection (as in BrivaZoTests),
	/// in an application domain of its own: its statics are not shared with BrivaZoTests.
	/// </summary>
	public class StationProgrammingRulesTests : IClassFixture<ClientAppDomain<StationProgrammingRulesTests.Rules>>
	{
		/// <summary>
		/// As in StationProgrammingTests, one Rules instance, in its own domain, serves all five
		/// tests of the class.
		/// </summary>
		private readonly ClientAppDomain<Rules> rules;

		public StationProgrammingRulesTests(ClientAppDomain<Rules> rules)
		{
			this.rules = rules;
		}

		[Fact]
		public void GreetingsGeneralSettingsAudiblesAndPassword()
		{
			rules.System.Job("GreetingsGeneralSettingsAudiblesAndPassword");
		}

		[Fact]
		public void MessageNotificationAndPresence()
		{
			rules.System.Job("MessageNotificationAndPresence");
		}

		[Fact]
		public void KeysInPartsAndFindMeEntries()
		{
			rules.System.Job("KeysInPartsAndFindMeEntries");
		}

		[Fact]
		public void PasswordReplyKeepsTheDefaultGreeting()
		{
			rules.System.Job("PasswordReplyKeepsTheDefaultGreeting");
		}

		[Fact]
		public void KeysInOneUnsequencedReply()
		{
			rules.System.Job("KeysInOneUnsequencedReply");
		}

		public class Rules : DomainJobs, IDisposable
		{
			/// <summary>
			/// A database folder for each instance, removed in Dispose.
			/// </summary>
			private readonly string folder = Path.Combine(Path.GetTempPath(), "StationProgrammingRulesTests-" + Guid.NewGuid().ToString("N"));
			private readonly SQLiteConnection connection;
			private readonly CoreTelephony service;
			private readonly PhoneSystemStandIn standIn;
			private readonly StandInExtension extension;

			/// <summary>
			/// The service object of extension 100 on a new database, with the system configuration of a
			/// start response (24-key phone, two DSS consoles, unified messaging, feature codes from 560),
			/// and a stand-in that is not started (its answers are taken from it directly).
			/// </summary>
			public Rules()
			{
				Directory.CreateDirectory(folder);
				// Made without running the constructor. The fields and statics that the save and
				// read paths use are then set one by one through reflection.
				service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
				connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "CoreTelephony.db"));
				connection.Open();
				// The tables are created on the new database before the connection is handed to
				// the service.
				Call(null, "CreateDatabaseTables", connection);
				Set(service, "sqlLiteConnection", connection);
				Set(service, "currentUserName", "rules");
				// New static queues. commandQ receives what UpdateStationProgrammingData sends
				// out, and Save reads it from there.
				Set(null, "commandQ", new Queue());
				Set(null, "clientEventQ", new Queue());
				// The template for outgoing passthrough messages, addressed to extension 100 with
				// an empty PW.
				VspMessage template = new VspMessage(VspMsgType.Passthrough);
				template.AddMessagePair("MSG_BEG", "VSP");
				template.AddMessagePair("MSG_END", "VSP");
				template.AddMessagePair("MSG_TYP", "0");
				template.AddMessagePair("EXT", "100");
				template.AddMessagePair("PW", "");
				Set(null, "vspPassThroughMessage", template);
				// A start response parsed into SystemConfig gives the service the phone type 24
				// and the numbering ranges. Feature codes start at 560, which gives the key codes
				// 564, 570 and 574 used below.
				VspMessage start = new VspMessage();
				start.ParseMessage(VspMsgType.Passthrough, "MSG_BEG|VSP|MSG_TYP|" + (int)PassthroughMessageType.VspStartResponse
					+ "|SYS_TYP|LORRITOR-100|EXT|100|PHN_TYP|24|UNIFIED_MSG|TRUE|FEAT|TTTFF|EXT_FLX|100,199|DPT_FLX|20,29|FEAT_FLX|560,599|MSG_END|VSP|", '|');
				Set(service, "lorritorSystemConfig", new SystemConfig(start));
				// A new StationSettings for this domain. Each job reads it back as kept after an
				// Answer.
				CoreTelephony.StationSettings = new StationSettings();
				// no stations or departments known: keys are told by their feature codes
				Dictionary<DynamicListType, DynamicListTemplate> lists = ((CoreTelephonyDefinitions)Get(null, "coreTelephonyDefinitions")).DynamicListDictionary;
				lists[DynamicListType.ExtensionList] = new DynamicListTemplate(DynamicListType.ExtensionList);
				lists[DynamicListType.DepartmentList] = new DynamicListTemplate(DynamicListType.DepartmentList);

				PhoneSystemData data = PhoneSystemData.CreateDefault();
				// its success answers go to a port nothing listens on
				data.PortNumberPrefix = 64;
				standIn = new PhoneSystemStandIn(data);
				// The extension every request is made for. The checks read what PhoneSystemStandIn
				// saved on it.
				extension = data.FindExtension("100");
			}

			/// <summary>
			/// A request from the loopback address for extension 100, carrying a message, or null
			/// when it only asks.
			/// </summary>
			private PhoneSystemStandIn.Request Request(VspMessage message)
			{
				PhoneSystemStandIn.Request request = new PhoneSystemStandIn.Request();
				request.Message = message;
				request.Extension = extension;
				request.From = IPAddress.Loopback;
				return request;
			}

			/// <summary>
			/// Calls a non-public method of PhoneSystemStandIn by name. The reflection wrapper is
			/// removed, so the test sees the method's own exception.
			/// </summary>
			private object StandIn(string name, params object[] args)
			{
				try
				{
					return typeof(PhoneSystemStandIn).GetMethod(name, Any).Invoke(standIn, args);
				}
				catch (TargetInvocationException ex)
				{
					throw ex.InnerException;
				}
			}

			/// <summary>What 004 queues for the phone system when the settings are committed: the saves (SavePersonalSettings), which the stand-in takes.</summary>
			private List<VspMessage> Save(StationProgrammingBase settings)
			{
				Queue queue = (Queue)Get(null, "commandQ");
				// Cleared first, so only the messages from this commit are looked at.
				queue.Clear();
				service.UpdateStationProgrammingData(settings);
				List<VspMessage> saves = new List<VspMessage>();
				foreach (VspMessage queued in queue)
				{
					// as the phone system gets it
					VspMessage message = PhoneSystemStandIn.Parse(queued.GetBinaryMessage("", "", "", ""));
					// Only SendUserProgrammingRequest messages count as saves. Each one is also
					// handed to HandleProgrammingSave, so PhoneSystemStandIn keeps it.
					if (message.GetMessageValue("MSG_TYP") == ((int)PassthroughMessageType.SendUserProgrammingRequest).ToString())
					{
						saves.Add(message);
						StandIn("HandleProgrammingSave", Request(message));
					}
				}
				// Returned in queue order: the keys produce several saves, the other settings one
				// each in these tests.
				return saves;
			}

			/// <summary>The stand-in's answers to FUNC n, through the bytes on the wire, read by 004; the first one's DATA.</summary>
			private string Answer(string function)
			{
				// GetProgramming can answer with several messages, as the keys do in parts. Each
				// one goes through its binary form into ProcessUserProgramming, in order, and the
				// first one's DATA is returned for the format check.
				List<VspMessage> replies = (List<VspMessage>)StandIn("GetProgramming", extension, Request(null), function);
				foreach (VspMessage reply in replies)
				{
					Call(service, "ProcessUserProgramming", new VspMessage(reply.GetBinaryMessage("", "", "", "")));
				}
				return replies[0].GetMessageValue("DATA");
			}

			public void GreetingsGeneralSettingsAudiblesAndPassword()
			{
				// The same StationSettings object that ProcessUserProgramming fills, so kept shows
				// the effect of each Answer.
				StationSettings kept = CoreTelephony.StationSettings;

				// FUNC 1: default~True|False x 3; answered ~default~1|0 x 3
				ManageGreetings greetings = new ManageGreetings();
				greetings.DefaultRecording = 3;
				greetings.Greeting1Active = true;
				greetings.Greeting3Active = true;
				greetings.Greeting2Name = "Away";
				// DefaultRecording 3, then True or False for each greeting: 1 on, 2 off, 3 on.
				Assert.Equal("3~True~False~True", Save(greetings)[0].GetMessageValue("DATA"));
				Assert.Equal(3, extension.DefaultGreeting);
				Assert.True(extension.Greeting1 && !extension.Greeting2 && extension.Greeting3);
				// Set to 0, so the assertion after Answer proves the answer wrote 3.
				kept.ManageGreetings.DefaultRecording = 0;
				Assert.Equal("~3~1~0~1", Answer("1"));
				Assert.Equal(3, kept.ManageGreetings.DefaultRecording);
				Assert.True(kept.ManageGreetings.Greeting3Active && !kept.ManageGreetings.Greeting2Active);
				// Greeting names are not among the FUNC 1 fields, yet kept still has Away after
				// the answer.
				Assert.Equal("Away", kept.ManageGreetings.Greeting2Name);

				// FUNC 3: six fields (no headset), outside dial tone 1/0; answered with the headset fourth
				GeneralStationSettings general = new GeneralStationSettings();
				general.CallWaiting = true;
				general.GreetingReminder = 26;
				general.OutsideDTPref = true;
				general.HandsFree = true;
				general.ReminderType = LorritorPersonalGreetingReminderType.DateTime;
				// True flags are T and unset ones F, the reminder hours are 26, and the outside
				// dial tone is sent as 1.
				Assert.Equal("T~F~26~1~T~F~", Save(general)[0].GetMessageValue("DATA"));
				Assert.True(extension.CallWaiting && extension.OutsideDialTone && extension.HandsFreeAnswer && !extension.MessageMonitor);
				Assert.Equal(26, extension.GreetingReminder);
				// Headset is set only on PhoneSystemStandIn's side, so it can reach kept only
				// through the answer, where it is the fourth field: ~T~F~26~T~1~T~F~.
				extension.Headset = true;
				Assert.Equal("~T~F~26~T~1~T~F~", Answer("3"));
				Assert.True(kept.GeneralStationSettings.CallWaiting && kept.GeneralStationSettings.Headset && kept.GeneralStationSettings.OutsideDTPref);
				Assert.Equal(26, kept.GeneralStationSettings.GreetingReminder);
				Assert.Equal(LorritorPersonalGreetingReminderType.DateTime, kept.GeneralStationSettings.ReminderType);

				// FUNC 4: tone~volume~T|F~
				StationAudibles audibles = new StationAudibles();
				audibles.LorritorStationAudibleType = LorritorStationAudibleType.FastLow;
				audibles.RingVolume = 4;
				audibles.MessageRing = true;
				// FastLow is sent as 5, followed by volume 4 and T for message ring.
				Assert.Equal("5~4~T~", Save(audibles)[0].GetMessageValue("DATA"));
				Assert.Equal("~5~4~T~", Answer("4"));
				Assert.Equal(LorritorStationAudibleType.FastLow, kept.StationAudibles.LorritorStationAudibleType);
				Assert.Equal(4, kept.StationAudibles.RingVolume);
				Assert.True(kept.StationAudibles.MessageRing);

				// FUNC 5: the password encoded~level~; it is the extension's password from then on
				PasswordSecurity security = new PasswordSecurity();
				security.Password = "4321";
				security.LorritorPasswordSecurityLevel = LorritorPasswordSecurityLevel.RemoteAccessPassword;
				// The password goes out encoded. PhoneSystemStandIn keeps it as 4321, with level 2
				// for RemoteAccessPassword.
				Assert.Equal(ExtensionSettings.EncodePassword("4321") + "~2~", Save(security)[0].GetMessageValue("DATA"));
				Assert.Equal("4321", extension.Password);
				Assert.Equal(2, extension.PasswordSecurityLevel);
				Assert.Equal("~" + ExtensionSettings.EncodePassword("4321") + "~2~", Answer("5"));
				Assert.Equal("4321", kept.PasswordSecurity.Password);
				Assert.Equal(LorritorPasswordSecurityLevel.RemoteAccessPassword, kept.PasswordSecurity.LorritorPasswordSecurityLevel);
			}

			public void MessageNotificationAndPresence()
			{
				StationSettings kept = CoreTelephony.StationSettings;

				// FUNC 6: option~urgent (0: urgent only)~phone~pager~T|F~number (X before an extension)~,
				// the unified-messaging profile and e-mails each between "~"
				MessageNotification notification = new MessageNotification();
				notification.MessageDelieveryOption = LorritorMessageDelieveryOption.CallThenPage;
				notification.UrgentMessagesOnly = true;
				notification.NotificationPhone = "95551234";
				notification.NotificationPager = "95559876";
				notification.TwinningEnabled = true;
				notification.TwinningExtension = true;
				notification.TwinningNumber = "101";
				notification.UseMainEmail = true;
				notification.MainEmailAddress = "ann@example.com";
				notification.MainEmailAttachment = true;
				notification.AlternateEmailAddress = "ann@example.org";
				VspMessage save = Save(notification)[0];
				// CallThenPage is sent as 2 and urgent-only as 0, and twinning to an extension
				// puts X before the number: X 101.
				Assert.Equal("2~0~95551234~95559876~T~X 101~", save.GetMessageValue("DATA"));
				Assert.Equal("~MAIN~", save.GetMessageValue("UNIFIED_MSG_PROFILE"));
				Assert.Equal("~ann@example.com~", save.GetMessageValue("MAIN_EMAIL"));
				Assert.Equal("~T~", save.GetMessageValue("MAIN_EMAIL_ATT"));
				// With the main e-mail in use, the profile is MAIN. The alternate attachment is F
				// because it was never set.
				Assert.Equal("~F~", save.GetMessageValue("ALT_EMAIL_ATT"));
				Assert.Equal("X 101", extension.TwinningNumber);
				Assert.Equal("~2~0~95551234~95559876~T~X 101~", Answer("6"));
				Assert.Equal(LorritorMessageDelieveryOption.CallThenPage, kept.MessageNotification.MessageDelieveryOption);
				Assert.True(kept.MessageNotification.UrgentMessagesOnly && kept.MessageNotification.TwinningEnabled && kept.MessageNotification.TwinningExtension);
				// Reading back drops the X: kept holds 101 with TwinningExtension true.
				Assert.Equal("101", kept.MessageNotification.TwinningNumber);
				Assert.Equal("95559876", kept.MessageNotification.NotificationPager);
				Assert.True(kept.MessageNotification.UseMainEmail && kept.MessageNotification.MainEmailAttachment);
				Assert.Equal("ann@example.org", kept.MessageNotification.AlternateEmailAddress);

				// no twinning: the number field empty
				notification.TwinningEnabled = false;
				notification.TwinningNumber = "";
				// With twinning off, the flag is F and the number field is empty.
				Assert.Equal("2~0~95551234~95559876~F~~~", Save(notification)[0].GetMessageValue("DATA"));
				Answer("6");
				Assert.False(kept.MessageNotification.TwinningEnabled);
				Assert.Equal("", kept.MessageNotification.TwinningNumber);

				// FUNC 7: TAG_IN ~greeting~F~~notification~, TAG_OUT ~greeting~T|F~phone~notification~,
				// START and END ~ Monday ... Sunday ~, the cell settings each between "~"
				PresenceManagement presence = new PresenceManagement();
				presence.TagInGreeting = 2;
				presence.TagInNotificationType = LorritorNotificationType.Phone;
				presence.TagOutGreeting = 3;
				presence.TagOutCallForward = true;
				presence.CallForwardPhone = "95551234";
				presence.TagOutNotificationType = LorritorNotificationType.Pager;
				string[] start = { "09:00 PM", "Normal", "Normal", "Normal", "Normal", "Quiet", "Quiet" };
				string[] end = { "06:00 AM", "Normal", "Normal", "Normal", "Normal", "Quiet", "Quiet" };
				start.CopyTo(presence.StartQuiet, 0);
				end.CopyTo(presence.EndQuiet, 0);
				presence.CellPin = "1234";
				presence.AutoConnect = true;
				presence.RingTone = LorritorStationAudibleType.Slow;
				save = Save(presence)[0];
				// Phone is sent as 1 here and Pager as 2 in TAG_OUT; in RING_TONE, Slow is sent as
				// 2.
				Assert.Equal("~2~F~~1~", save.GetMessageValue("TAG_IN"));
				Assert.Equal("~3~T~95551234~2~", save.GetMessageValue("TAG_OUT"));
				Assert.Equal("~09:00 PM~Normal~Normal~Normal~Normal~Quiet~Quiet~", save.GetMessageValue("START"));
				Assert.Equal("~1234~", save.GetMessageValue("CELL_PIN"));
				Assert.Equal("~T~", save.GetMessageValue("AUTO_CONNECT"));
				Assert.Equal("~2~", save.GetMessageValue("RING_TONE"));
				// Once the extension has a cell address, the answer reports a linked phone, as
				// IsBluetoothLinked shows below.
				extension.CellAddress = "00:50:56:00:00:01";
				Answer("7");
				Assert.Equal(2, kept.PresenceManagement.TagInGreeting);
				Assert.Equal(LorritorNotificationType.Phone, kept.PresenceManagement.TagInNotificationType);
				Assert.Equal(LorritorNotificationType.Pager, kept.PresenceManagement.TagOutNotificationType);
				Assert.True(kept.PresenceManagement.TagOutCallForward);
				Assert.Equal("95551234", kept.PresenceManagement.CallForwardPhone);
				Assert.Equal(start, kept.PresenceManagement.StartQuiet);
				Assert.Equal(end, kept.PresenceManagement.EndQuiet);
				Assert.Equal("1234", kept.PresenceManagement.CellPin);
				// DtmfPlayback was never set and comes back false.
				Assert.True(kept.PresenceManagement.AutoConnect && !kept.PresenceManagement.DtmfPlayback);
				Assert.Equal(LorritorStationAudibleType.Slow, kept.PresenceManagement.RingTone);
				Assert.True(kept.PresenceManagement.IsBluetoothLinked());
				Assert.Equal("Station 100", kept.PresenceManagement.Name);
			}

			/// <summary>
			/// A feature key carries no code of its own. Its code comes from the feature type and
			/// the configured feature codes: here Conference is 570, Headset 564 and CallerId 574.
			/// </summary>
			private static LorritorDSSKey Feature(string name, LorritorFeatureKeyType type)
			{
				return new LorritorDSSKey(name, "", LorritorDssKeyType.FeatureKey, type);
			}

			/// <summary>
			/// Unused keys, each with Unknown type and a space for both name and code.
			/// </summary>
			private static ArrayList Blank(int count)
			{
				ArrayList keys = new ArrayList();
				for (int i = 0; i < count; i++)
				{
					keys.Add(new LorritorDSSKey(" ", " ", LorritorDssKeyType.Unknown, LorritorFeatureKeyType.None));
				}
				return keys;
			}

			public void KeysInPartsAndFindMeEntries()
			{
				StationSettings kept = CoreTelephony.StationSettings;

				// the phone's 30 keys in rows of 10 (FIRST_BTN, SEQUENCE, STATUS 1, 2 ... 4), names cut
				// to 10 characters; each console panel in two parts (MSGNUM 1: keys 1-16, 2: the rest)
				LorritorDSSConsoles consoles = new LorritorDSSConsoles();
				consoles.PhoneButtons.AddRange(Blank(30));
				consoles.PhoneButtons[0] = Feature("Conference", LorritorFeatureKeyType.Conference);
				consoles.PhoneButtons[29] = Feature("Headset key", LorritorFeatureKeyType.Headset);
				consoles.Console1Buttons.AddRange(Blank(30));
				consoles.Console1Buttons[20] = Feature("Caller ID", LorritorFeatureKeyType.CallerId);
				consoles.Console2Buttons.AddRange(Blank(30));
				consoles.Console3Buttons.AddRange(Blank(30));
				consoles.Console4Buttons.AddRange(Blank(30));
				consoles.Console4Buttons[0] = Feature("Loop", LorritorFeatureKeyType.LoopKey);
				List<VspMessage> saves = Save(consoles);
				VspMessage first = saves.Find(m => m.GetMessageValue("FUNC") == "2");
				// The first FUNC 2 part starts with Conference as 570, followed by blank keys as
				// space fields.
				Assert.StartsWith("570~Conference~ ~ ~", first.GetMessageValue("DATA"));
				Assert.Equal("1", first.GetMessageValue("FIRST_BTN"));
				Assert.Equal("1", first.GetMessageValue("STATUS"));
				VspMessage last = saves.FindLast(m => m.GetMessageValue("FUNC") == "2");
				Assert.Equal("21", last.GetMessageValue("FIRST_BTN"));
				Assert.Equal("3", last.GetMessageValue("SEQUENCE"));
				Assert.Equal("4", last.GetMessageValue("STATUS"));
				// The last part starts at key 21, and its name "Headset key" is cut to "Headset
				// ke".
				Assert.EndsWith("564~Headset ke~", last.GetMessageValue("DATA"));
				// Console 4's 30 keys go in two parts: keys 1–16, then 17–30.
				Assert.Equal(2, saves.FindAll(m => m.GetMessageValue("FUNC") == "DSS4").Count);
				Assert.Equal(30, extension.PhoneKeys.Count);
				Assert.Equal("570", extension.PhoneKeys[0].Code);
				Assert.Equal("574", extension.Console1Keys[20].Code);
				Assert.Equal(30, extension.Console4Keys.Count);

				// Cleared, so the answers below must build the consoles again from nothing.
				kept.LorritorDSSConsoles = null;
				// FUNC 2 answers for the phone, and DSS1 to DSS4 for the consoles, each answer
				// possibly in parts.
				foreach (string function in new string[] { "2", "DSS1", "DSS2", "DSS3", "DSS4" })
				{
					Answer(function);
				}
				LorritorDSSConsoles back = kept.LorritorDSSConsoles;
				Assert.Equal(30, back.PhoneButtons.Count);
				Assert.Equal(30, back.Console1Buttons.Count);
				Assert.Equal(30, back.Console4Buttons.Count);
				Assert.Equal(LorritorFeatureKeyType.Conference, ((LorritorDSSKey)back.PhoneButtons[0]).LorritorFeatureKeyType);
				Assert.Equal("Headset ke", ((LorritorDSSKey)back.PhoneButtons[29]).Name);
				Assert.Equal(LorritorFeatureKeyType.CallerId, ((LorritorDSSKey)back.Console1Buttons[20]).LorritorFeatureKeyType);
				Assert.Equal(LorritorFeatureKeyType.LoopKey, ((LorritorDSSKey)back.Console4Buttons[0]).LorritorFeatureKeyType);
				Assert.Equal("570", ((LorritorDSSKey)back.PhoneButtons[0]).GenerateCodeValue());

				// FUNC 73: ENTRY1-5 priority~enabled~rings~name~number~voicemail, "~~~~~" unused
				FindMeFollowMe findMe = new FindMeFollowMe();
				for (int i = 1; i <= 5; i++)
				{
					// Five unused entries, numbered 1 to 5.
					findMe.CurrentFindMeFollowMeDataItem.DataItems.Add(new FindMeFollowMeDataItem("~~~~~", i));
				}
				FindMeFollowMeDataItem cell = (FindMeFollowMeDataItem)findMe.CurrentFindMeFollowMeDataItem.DataItems[0];
				cell.Name = "Cell";
				cell.Number = "95551234";
				cell.Enabled = true;
				cell.RingCount = 3;
				findMe.CurrentFindMeFollowMeDataItem.FindMeFollowMeType = FindMeFollowMeType.Rank;
				VspMessage entries = Save(findMe)[0];
				// Rank priority 1, T for enabled, 3 rings, name, number, and F because voicemail
				// was not set.
				Assert.Equal("1~T~3~Cell~95551234~F", entries.GetMessageValue("ENTRY1"));
				Assert.Equal("~~~~~", entries.GetMessageValue("ENTRY2"));
				Assert.Equal("1~T~3~Cell~95551234~F", extension.FindMeEntries[0]);
				// Cleared, so the answer below must create the find-me object again.
				Set(service, "findMeFollowMe", null);
				List<VspMessage> replies = (List<VspMessage>)StandIn("GetProgramming", extension, Request(null), "73");
				Assert.Equal("~~~~~", replies[0].GetMessageValue("ENTRY5"));
				Answer("73");
				FindMeFollowMeItems current = ((FindMeFollowMe)Get(service, "findMeFollowMe")).CurrentFindMeFollowMeDataItem;
				Assert.Equal(FindMeFollowMeType.Rank, current.FindMeFollowMeType);
				Assert.Equal("95551234", ((FindMeFollowMeDataItem)current.DataItems[0]).Number);
				Assert.Equal(3, ((FindMeFollowMeDataItem)current.DataItems[0]).RingCount);
			}

			public void PasswordReplyKeepsTheDefaultGreeting()
			{
				// FUNC 5 ~password~level~: the level is not the default greeting
				StationSettings kept = CoreTelephony.StationSettings;
				// Default greeting 3 and level 2 are set so the two values can be told apart:
				// after the answer, the level must be 2 and the greeting still 3.
				kept.ManageGreetings.DefaultRecording = 3;
				extension.PasswordSecurityLevel = 2;
				Answer("5");
				Assert.Equal(LorritorPasswordSecurityLevel.RemoteAccessPassword, kept.PasswordSecurity.LorritorPasswordSecurityLevel);
				Assert.Equal(3, kept.ManageGreetings.DefaultRecording);
			}

			public void KeysInOneUnsequencedReply()
			{
				// FUNC 2 in one message (no SEQUENCE, no MSGNUM): code~name pairs
				VspMessage reply = new VspMessage(VspMsgType.Passthrough);
				reply.AddMessagePair("FUNC", "2");
				reply.AddMessagePair("DATA", "~570~Conference~564~Headset~");
				// Goes straight to ProcessUserProgramming, with no binary round trip. The DATA
				// pairs 570 and 564 are read back as Conference and Headset through the feature
				// codes.
				Call(service, "ProcessUserProgramming", reply);
				ArrayList keys = CoreTelephony.StationSettings.LorritorDSSConsoles.PhoneButtons;
				Assert.Equal(2, keys.Count);
				Assert.Equal(LorritorFeatureKeyType.Conference, ((LorritorDSSKey)keys[0]).LorritorFeatureKeyType);
				Assert.Equal(LorritorFeatureKeyType.Headset, ((LorritorDSSKey)keys[1]).LorritorFeatureKeyType);
			}

			public void Dispose()
			{
				connection.Close();
				// An IOException while deleting the folder is swallowed, so Dispose never fails on
				// it.
				try { Directory.Delete(folder, true); } catch (IOException) { }
			}
		}
	}
}

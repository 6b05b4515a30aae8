/*
 * Drives the telephony service's call log, voice mail, contacts and account codes from the client
 * side, and checks the SQLite store behind them directly. VoiceMailTests hands each fact to a
 * VoiceMailSystem fixture held in ClientAppDomain. That fixture starts the service with /app
 * against PhoneSystemStandIn, registers as a client and records every event of the four client
 * classes in the inherited events list. Each job calls Clear, acts, then waits for an event that
 * matches a predicate, so that order decides which events can satisfy a wait. VoiceMailStoreTests
 * instead builds CoreTelephony objects without their constructor over one database file per
 * instance and calls private load and save methods by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Lorritor.CoreServices.BrivaZo;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.CoreServices.ElroZo.Tapi.VoiceMail;
using Lorritor.Stubs.PhoneSystem;
using Xunit;
using static Lorritor.Tests.BrivaZoTests;

namespace Lorritor.Tests
{
	/// <summary>
	/// Voice mail, call log, contacts and account codes: the jobs through 003's classes
	/// (LorritorCallLog, LorritorVoiceMail, LorritorContacts, LorritorAccountCodes), BrivaZo.exe /app
	/// and the phone-system stand-in (BrivaZoRunTests' ServiceRun), registered as their client. The client side
	/// runs in an application domain of its own: ElroZoTapi registers its callback object
	/// (ElroZoTapiClientUri) once per domain (see ClientAppDomain).
	/// </summary>
	[Collection("ElroZoTapi client")]
	public class VoiceMailTests : IClassFixture<ClientAppDomain<VoiceMailTests.VoiceMailSystem>>
	{
		/// <summary>
		/// Fixture shared by the three facts below; each fact only forwards to its System.
		/// </summary>
		private readonly ClientAppDomain<VoiceMailSystem> client;

		public VoiceMailTests(ClientAppDomain<VoiceMailSystem> client)
		{
			this.client = client;
		}

		[Fact]
		public void CallLogFollowsCallsRefreshCallDeleteAndIsKeptAcrossARestart()
		{
			// Each fact passes a name equal to a public method of VoiceMailSystem, so keep the two
			// in step when renaming either.
			client.System.Job("CallLogFollowsCallsRefreshCallDeleteAndIsKeptAcrossARestart");
		}

		[Fact]
		public void VoiceMailListPlaybackMailboxSaveAsCancelReplyAndCallback()
		{
			client.System.Job("VoiceMailListPlaybackMailboxSaveAsCancelReplyAndCallback");
		}

		[Fact]
		public void ContactsAndAccountCodesRefreshUpdateDeleteAndAreKeptAcrossARestart()
		{
			client.System.Job("ContactsAndAccountCodesRefreshUpdateDeleteAndAreKeptAcrossARestart");
		}

		/// <summary>
		/// The stand-in (quick replies, callbacks and downloads; an unanswered call goes to voice mail
		/// after 2 s) and the service, every event of the four classes written down, and the jobs.
		/// </summary>
		public class VoiceMailSystem : ClientEvents, IDisposable
		{
			/// <summary>
			/// Port returned by the first registration; RestartService requires the service to hand
			/// back the same one after a restart.
			/// </summary>
			private int clientPort;

			public VoiceMailSystem()
			{
				Run = new BrivaZoRunTests.ServiceRun(true);
				PhoneSystemData data = Run.StandIn.Data;
				// Short timings keep the jobs quick: an unanswered call goes to voice mail after 2
				// s, replies and callbacks take 1 s, and each wave block waits 10 ms, which the
				// Cancel step later raises.
				data.NoAnswerSeconds = 2;
				data.ReplySeconds = 1;
				data.CallbackSeconds = 1;
				data.WaveBlockDelayMilliseconds = 10;
				Run.StartService("/app");
				// The first LcdDisplay line in the service output is what marks it as up;
				// RestartService counts the same line.
				Assert.True(Run.WaitFor(() => Run.Count("LcdDisplay") >= 1, 30), Run.Output);

				clientPort = BrivaZoRunTests.RegisterAsClient(Run.ServerPort, "VoiceMailTests");

				// Every event of the four classes goes through the typed Add overloads into one
				// list, so any job can wait for any kind of event.
				LorritorCallLog.CallLogNotificationEvent += Add;
				LorritorCallLog.CallLogStateNotificationEvent += Add;
				LorritorCallLog.CPEventUpdateEvent += Add;
				LorritorVoiceMail.VoiceMailNotificationEvent += Add;
				LorritorVoiceMail.VoiceMailDownloadEvent += Add;
				LorritorContacts.ContactsNotificationEvent += Add;
				LorritorAccountCodes.AccountCodesNotificationEvent += Add;
			}


			/// <summary>
			/// The cast to object sends the call to the Add taking object instead of back into this
			/// overload, which would recurse forever; one overload per event is needed because each
			/// event has its own argument type.
			/// </summary>
			private void Add(CallLogNotificationEventArg e) { Add((object)e); }
			private void Add(CallLogStateNotificationEventArg e) { Add((object)e); }
			private void Add(CPEventArgs e) { Add((object)e); }
			private void Add(VoiceMailNotificationEventArg e) { Add((object)e); }
			private void Add(VoiceMailDownloadEventArg e) { Add((object)e); }
			private void Add(ContactsNotificationEventArg e) { Add((object)e); }
			private void Add(AccountCodesNotificationEventArg e) { Add((object)e); }



			/// <summary>
			/// Copies the recorded events of type T in list order under the list's lock, so the
			/// caller gets a new list it can read while more events arrive.
			/// </summary>
			public List<T> All<T>() where T : class
			{
				lock (events)
				{
					return events.FindAll(e => e is T).ConvertAll(e => (T)e);
				}
			}

			public StandInExtension Extension(string number)
			{
				// Looked up afresh on each call; callers that read its state take the data lock
				// first.
				return Run.StandIn.Data.FindExtension(number);
			}

			public bool VoiceMailReceived(string request)
			{
				lock (Run.StandIn.Data)
				{
					// Read under the data lock, the same lock every other reader of this log
					// takes.
					return Run.StandIn.VoiceMailReceived.Contains(request);
				}
			}

			/// <summary>The service closed and started again (its store kept), and this process registered again on the same port.</summary>
			public void RestartService()
			{
				// Closing the status window ends the service, and it must exit with 0 before it is
				// started again on the same store.
				Assert.True(Run.CloseWindow("Core Telephony Service Status"), Run.Output);
				Assert.Equal(0, Run.WaitForExit());
				// Counting LcdDisplay lines before the start lets the wait tell the new instance's
				// display from the old one's.
				int started = Run.Count("LcdDisplay");
				Run.StartService("/app");
				Assert.True(Run.WaitFor(() => Run.Count("LcdDisplay") > started, 30), Run.Output);
				// The service must give the same port to the re-registered user before the client
				// library registers again; Clear then drops events from before the restart.
				Assert.Equal(clientPort, BrivaZoRunTests.UseService(Run.ServerPort).RegisterClient(Environment.UserName, "VoiceMailTests"));
				Assert.True(ElroZoTapi.RegisterClient(Environment.UserName, "VoiceMailTests"));
				Clear();
			}

			public void Dispose()
			{
				LorritorCallLog.CallLogNotificationEvent -= Add;
				LorritorCallLog.CallLogStateNotificationEvent -= Add;
				LorritorCallLog.CPEventUpdateEvent -= Add;
				LorritorVoiceMail.VoiceMailNotificationEvent -= Add;
				LorritorVoiceMail.VoiceMailDownloadEvent -= Add;
				LorritorContacts.ContactsNotificationEvent -= Add;
				LorritorAccountCodes.AccountCodesNotificationEvent -= Add;
				ElroZoTapi.UnregisterClient();
				Run.Dispose();
			}

			/// <summary>
			/// Returns the first row in the event's list that passes, or null; used inside Wait
			/// predicates, where null means the event does not match yet.
			/// </summary>
			private static LorritorCallLogRow Row(CallLogNotificationEventArg e, Predicate<LorritorCallLogRow> passes)
			{
				foreach (LorritorCallLogRow row in e.CallLogList.Items)
				{
					if (passes(row))
					{
						return row;
					}
				}
				return null;
			}

			/// <summary>The number extension 100 is connected to, once it is.</summary>
			private string WaitConnected()
			{
				// The lambda writes number so the method returns what the last poll saw, and both
				// reads of Connected sit under the lock so the extension cannot change between the
				// check and the read.
				string number = null;
				Assert.True(Run.WaitFor(() =>
				{
					lock (Run.StandIn.Data)
					{
						number = Extension("100").Connected != null ? Extension("100").Connected.Number : null;
					}
					return number != null;
				}, 10), Run.Output);
				return number;
			}

			public void CallLogFollowsCallsRefreshCallDeleteAndIsKeptAcrossARestart()
			{
				// Starting from an empty list keeps earlier jobs' call log events from satisfying
				// these waits.
				Clear();

				// a call made and hung up, and a call from 101 nobody answers: it goes to voice mail
				ElroZoTapi.DialNumber("(480) 555-1234", "JOHN SMITH");
				string dialed = WaitConnected();
				// Only the end of the number is checked: "(480) 555-1234" must come back as a
				// string ending in 4805551234.
				Assert.EndsWith("4805551234", dialed);
				// Staying connected a little over a second gives a non-zero duration, which the
				// wait below requires.
				Thread.Sleep(1100);
				ElroZoTapi.HangUp();
				Assert.NotNull(Wait<CallLogNotificationEventArg>(e => Row(e, r => r.Number == dialed && r.CallLogType == LorritorCallLogType.OutBoundConnect
					&& r.Caller == "JOHN SMITH" && r.Duration != "00:00:00") != null));
				// 101 rings 100 and nobody answers; with NoAnswerSeconds at 2 this gives a missed
				// inbound row and a message in mailbox 100.
				Assert.True(Run.StandIn.Ring("100", "101", ""));
				CallLogNotificationEventArg missed = Wait<CallLogNotificationEventArg>(e => Row(e, r => r.Number == "101" && r.CallLogType == LorritorCallLogType.InboundMissed) != null);
				Assert.NotNull(missed);
				lock (Run.StandIn.Data)
				{
					Assert.NotNull(Run.StandIn.Data.FindMailbox("100").Find(m => m.Ani == "101" && m.Caller == "Station 101"));
				}

				// Refresh sends the whole log
				Clear();
				LorritorCallLog.Refresh();
				// After the Clear, the only list with two or more rows is the one Refresh sent,
				// holding both rows made above.
				CallLogNotificationEventArg refreshed = Wait<CallLogNotificationEventArg>(e => e.CallLogList.Items.Count >= 2);
				Assert.NotNull(refreshed);
				LorritorCallLogRow call = Row(refreshed, r => r.Number == dialed);
				LorritorCallLogRow missedRow = Row(refreshed, r => r.Number == "101");

				// Call dials the row's number, as the Call Log tab does
				ElroZoTapi.DialNumber(call.Number, call.Caller);
				Assert.Equal(call.Number, WaitConnected());
				ElroZoTapi.HangUp();
				// Redialing adds exactly one row, so every event recorded so far is searched for a
				// list one row longer than the refreshed one.
				Assert.True(Run.WaitFor(() => All<CallLogNotificationEventArg>().Exists(e => e.CallLogList.Items.Count == refreshed.CallLogList.Items.Count + 1), 10));

				// Delete one
				Clear();
				// The first delete succeeds; the second on the same Id returns false because the
				// row is already gone.
				Assert.True(LorritorCallLog.DeleteEntry(missedRow.Id));
				// After the Clear, the first call log event is the one the delete sent.
				CallLogNotificationEventArg afterDelete = Wait<CallLogNotificationEventArg>(e => true);
				Assert.Null(Row(afterDelete, r => r.Id == missedRow.Id));
				Assert.False(LorritorCallLog.DeleteEntry(missedRow.Id));

				// the service restarted has the same log
				RestartService();
				// The log read back after the restart must have the post-delete count and still
				// hold the dialed row under its old Id.
				LorritorCallLog.Refresh();
				CallLogNotificationEventArg kept = Wait<CallLogNotificationEventArg>(e => true);
				Assert.NotNull(kept);
				Assert.Equal(afterDelete.CallLogList.Items.Count, kept.CallLogList.Items.Count);
				Assert.NotNull(Row(kept, r => r.Id == call.Id && r.Number == dialed && r.CallLogType == LorritorCallLogType.OutBoundConnect));
				Assert.Null(Row(kept, r => r.Id == missedRow.Id));
			}
			/// <summary>Lists the mailbox again and waits for the message with that status (with null: for it to be gone).</summary>
			private LorritorVoiceMailRow Listed(string id, string status)
			{
				Clear();
				LorritorVoiceMail.Refresh(true);
				// With status null the predicate waits for a list without the id, as after Purge;
				// otherwise it waits for the id with that status. Clear comes before Refresh, so
				// only a list sent after it can match.
				VoiceMailNotificationEventArg list = Wait<VoiceMailNotificationEventArg>(e => status == null
					? !e.VoiceMailList.VoiceMailListDataDictionary.ContainsKey(id)
					: e.VoiceMailList.VoiceMailListDataDictionary.ContainsKey(id) && e.VoiceMailList.VoiceMailListDataDictionary[id].Status == status);
				Assert.True(list != null, Run.Output);
				return status == null ? null : list.VoiceMailList.VoiceMailListDataDictionary[id];
			}

			private void WaitState(string id, LorritorCPState state)
			{
				// Waits for a state event that carries this message id and state.
				Assert.NotNull(Wait<CallLogStateNotificationEventArg>(e => e.MsgID == id && e.CPState == state));
			}

			public void VoiceMailListPlaybackMailboxSaveAsCancelReplyAndCallback()
			{
				PhoneSystemStandIn standIn = Run.StandIn;
				// Three messages are left in mailbox 100; the last argument shows up as the listed
				// duration, 12 giving 00:00:12.
				StandInVoiceMail john = standIn.LeaveMessage("100", "5551234", "JOHN SMITH", 12);
				StandInVoiceMail station = standIn.LeaveMessage("100", "101", "Station 101", 2);
				StandInVoiceMail unknown = standIn.LeaveMessage("100", "6025550000", "", 60);

				// messages listed
				LorritorVoiceMailRow row = Listed(john.Id, "New");
				Assert.Equal("5551234", row.Ani);
				Assert.Equal("JOHN SMITH", row.Caller);
				Assert.Equal("00:00:12", row.Duration);
				Assert.Equal("Voice", row.KsuType);
				// A message with an empty caller name is listed as UNKNOWN.
				Assert.Equal("UNKNOWN", Listed(unknown.Id, "New").Caller);

				// play, pause, play on, forward, rewind, stop reach the stand-in; its states come back
				Clear();
				LorritorVoiceMail.Play(john.Id);
				WaitState(john.Id, LorritorCPState.BeginPlay);
				LorritorVoiceMail.Pause(john.Id);
				WaitState(john.Id, LorritorCPState.Paused);
				// The Clear drops the first BeginPlay, so the next wait needs the one sent for the
				// second Play.
				Clear();
				LorritorVoiceMail.Play(john.Id);
				WaitState(john.Id, LorritorCPState.BeginPlay);
				// FastFwd and Rewind send no state that is waited on; their arrival order is
				// checked in the received log below.
				LorritorVoiceMail.FastFwd(john.Id);
				LorritorVoiceMail.Rewind(john.Id);
				LorritorVoiceMail.Stop(john.Id);
				WaitState(john.Id, LorritorCPState.EndPlay);
				Assert.NotNull(Wait<CPEventArgs>(e => e.MessageID == john.Id && e.CPEventType == CpEventType.PlayedEnd));
				lock (standIn.Data)
				{
					// LastIndexOf picks the second Play, and each later command must come after
					// the one before it, so all four arrived in the order they were sent.
					int play = standIn.VoiceMailReceived.LastIndexOf("Play " + john.Id);
					Assert.True(play >= 0 && standIn.VoiceMailReceived.IndexOf("FastFwd " + john.Id) > play
						&& standIn.VoiceMailReceived.IndexOf("Rewind " + john.Id) > standIn.VoiceMailReceived.IndexOf("FastFwd " + john.Id)
						&& standIn.VoiceMailReceived.IndexOf("Stop " + john.Id) > standIn.VoiceMailReceived.IndexOf("Rewind " + john.Id),
						string.Join(", ", standIn.VoiceMailReceived));
				}

				// delete, restore, mark old, delete and purge
				LorritorVoiceMail.Delete(station.Id);
				// Each step lists the mailbox again and waits for the new status: Delete gives
				// Deleted, Undelete New, Save Old, and Purge removes the message.
				Listed(station.Id, "Deleted");
				LorritorVoiceMail.Undelete(station.Id);
				Listed(station.Id, "New");
				LorritorVoiceMail.Save(station.Id);
				Listed(station.Id, "Old");
				LorritorVoiceMail.Delete(station.Id);
				Listed(station.Id, "Deleted");
				LorritorVoiceMail.Purge(station.Id);
				Listed(station.Id, null);

				// Save As: the wave data block by block, with progress, into the file (the service opens the file
				// after it asks for the header, so a first block that comes before is asked for again after the
				// 10 s wave timeout: the waits allow for that)
				string file = Path.Combine(Run.Folder, "john.wav");
				Clear();
				Assert.True(LorritorVoiceMail.SaveWaveFile(file, john.Id));
				// The first wait needs block 0 of 94 for this file; the second allows 30 s to
				// reach block 94 with no cancel and no error, room for the re-ask noted above.
				Assert.True(Wait<VoiceMailDownloadEventArg>(e => e.CurrentBlock == 0 && e.TotalBlocks == 94 && e.FileLocation == file) != null, "download started");
				Assert.True(Wait<VoiceMailDownloadEventArg>(e => e.CurrentBlock == 94 && e.TotalBlocks == 94 && !e.Cancelled && !e.Error, 30) != null, "download ended");
				// The phone system must also have received WavXferComplete for this message.
				Assert.True(Run.WaitFor(() => VoiceMailReceived("WavXferComplete " + john.Id), 10), "complete");
				// A half-second pause comes before the file is read and compared byte for byte
				// with MakeWave(12).
				Thread.Sleep(500);
				Assert.Equal(PhoneSystemStandIn.MakeWave(12), File.ReadAllBytes(file));

				// Cancel stops a download and removes its file
				string cancelled = Path.Combine(Run.Folder, "unknown.wav");
				Clear();
				Assert.True(LorritorVoiceMail.SaveWaveFile(cancelled, unknown.Id));
				// Block 5 or later means the transfer is well under way before it is cancelled.
				Assert.True(Wait<VoiceMailDownloadEventArg>(e => e.CurrentBlock >= 5, 30) != null, "second download under way");
				// the cancel is taken when the next block comes: it is given while a block is asked for
				// (one given as the service sends its request closes the transfer without a word)
				standIn.Data.WaveBlockDelayMilliseconds = 3000;
				Thread.Sleep(500);
				LorritorVoiceMail.CancelSaveWaveFile();
				VoiceMailDownloadEventArg stopped = Wait<VoiceMailDownloadEventArg>(e => e.Cancelled);
				Assert.True(stopped != null, "second download cancelled");
				// The cancel must stop short of the last block; then the phone system must get
				// WavXferCancel and the partial file must be gone.
				Assert.True(stopped.CurrentBlock < stopped.TotalBlocks, "stopped at " + stopped.CurrentBlock);
				Assert.True(Run.WaitFor(() => VoiceMailReceived("WavXferCancel " + unknown.Id) && !File.Exists(cancelled), 10), "cancelled");

				// Reply records a message into the caller's mailbox; Callback calls the caller (call log)
				StandInVoiceMail fromStation = standIn.LeaveMessage("100", "101", "Station 101", 2);
				Clear();
				LorritorVoiceMail.Reply(fromStation.Id);
				WaitState(fromStation.Id, LorritorCPState.Replying);
				WaitState(fromStation.Id, LorritorCPState.EndReplying);
				lock (standIn.Data)
				{
					// Reply ends with a message from 100 in mailbox 101.
					Assert.NotNull(standIn.Data.FindMailbox("101").Find(m => m.Ani == "100" && m.Caller == "Station 100"));
				}
				LorritorVoiceMail.Callback(john.Id);
				WaitState(john.Id, LorritorCPState.Calling);
				WaitState(john.Id, LorritorCPState.EndCalling);
				// Callback dials the Ani on John's message; with CallbackSeconds at 1 the call log
				// row shows 00:00:01.
				Assert.NotNull(Wait<CallLogNotificationEventArg>(e => Row(e, r => r.Number == "5551234" && r.CallLogType == LorritorCallLogType.OutBoundConnect
					&& r.Duration == "00:00:01") != null));
			}

			private static LorritorContactRow Contact(string id, string firstName, string work)
			{
				LorritorContactRow row = new LorritorContactRow();
				row.Id = id;
				row.FirstName = firstName;
				row.WorkNumber1 = work;
				return row;
			}

			private LorritorContacts WaitContacts(LorritorContactsListType type, int count)
			{
				// Waits for a contacts event of that list type with exactly count entries and
				// returns its contacts object, which the caller edits and sends back.
				ContactsNotificationEventArg e = Wait<ContactsNotificationEventArg>(c => c.Contacts.ContactsListType == type && c.Contacts.ContactDictionary.Count == count);
				Assert.NotNull(e);
				return e.Contacts;
			}

			private LorritorAccountCodes WaitCodes(int count)
			{
				AccountCodesNotificationEventArg e = Wait<AccountCodesNotificationEventArg>(c => c.AccountCodes.AccountCodesDictionary.Count == count);
				Assert.NotNull(e);
				return e.AccountCodes;
			}

			/// <summary>
			/// Counts calls to StaticCodesHandler; it is static so that a handler with no target
			/// object can be subscribed.
			/// </summary>
			private static int staticCodesHandled = 0;
			private static void StaticCodesHandler(AccountCodesNotificationEventArg e) { staticCodesHandled++; }

			public void ContactsAndAccountCodesRefreshUpdateDeleteAndAreKeptAcrossARestart()
			{
				// contacts: two saved, one changed alone and put in the quick contact list, one deleted
				Clear();
				// Purging first starts the job with no user contacts, whatever earlier runs left;
				// the empty list that comes back is the object filled below.
				LorritorContacts.PurgeContacts();
				LorritorContacts contacts = WaitContacts(LorritorContactsListType.User, 0);
				contacts.ContactDictionary.Add("c1", Contact("c1", "Ann", "4805551234"));
				contacts.ContactDictionary.Add("c2", Contact("c2", "Bob", "4805550000"));
				Clear();
				LorritorContacts.UpdateContacts(contacts, true, true);
				WaitContacts(LorritorContactsListType.User, 2);
				// c1 is changed and saved alone; c2 is taken out of the dictionary and then saved
				// alone, which removes it, so the refresh holds only c1.
				contacts.ContactDictionary["c1"].CellNumber1 = "6025550000";
				LorritorContacts.SaveContactRow(contacts, contacts.ContactDictionary["c1"]);
				contacts.QCL.Add("c1");
				LorritorContacts.SaveQCLRow(contacts, "c1", true);
				LorritorContactRow bob = contacts.ContactDictionary["c2"];
				contacts.ContactDictionary.Remove("c2");
				LorritorContacts.SaveContactRow(contacts, bob);
				Clear();
				LorritorContacts.Refresh();
				Assert.Equal("6025550000", WaitContacts(LorritorContactsListType.User, 1).ContactDictionary["c1"].CellNumber1);
				// The one remaining contact becomes the last synced set, which shows up as a
				// LocalSync list of 1.
				LorritorContacts.UpdateSyncContacts();
				WaitContacts(LorritorContactsListType.LocalSync, 1);

				// account codes: two saved, one deleted
				Clear();
				LorritorAccountCodes.Refresh();
				// The codes object from the refresh is emptied, so only a1 and a2 are sent.
				LorritorAccountCodes codes = Wait<AccountCodesNotificationEventArg>(e => true).AccountCodes;
				codes.AccountCodesDictionary.Clear();
				foreach (string id in new string[] { "a1", "a2" })
				{
					LorritorAccountCodesRow code = new LorritorAccountCodesRow();
					code.Id = id;
					code.Name = id == "a1" ? "Sales" : "Support";
					// a1 gets 441 and a2 gets 442, the value read back after the restart.
					code.AccountCode = "44" + id.Substring(1);
					codes.AccountCodesDictionary.Add(id, code);
				}
				Clear();
				LorritorAccountCodes.AccountCodesNotificationEvent += StaticCodesHandler; // a static last subscriber: no target
				Assert.True(LorritorAccountCodes.UpdateAccountCodes(codes));
				WaitCodes(2);
				// Both the recording Add and the static handler must be reached by the same
				// update.
				Assert.True(Run.WaitFor(() => staticCodesHandled > 0, 10));
				LorritorAccountCodes.AccountCodesNotificationEvent -= StaticCodesHandler;
				codes.AccountCodesDictionary.Remove("a1");
				Clear();
				LorritorAccountCodes.UpdateAccountCodes(codes);
				WaitCodes(1);

				// the service restarted has them as they were left
				RestartService();
				// After the restart, the one contact with its changed cell number and quick
				// contact entry must come back, along with one synced contact and only code a2.
				LorritorContacts.Refresh();
				LorritorContacts kept = WaitContacts(LorritorContactsListType.User, 1);
				Assert.Equal("Ann", kept.ContactDictionary["c1"].FirstName);
				Assert.Equal("6025550000", kept.ContactDictionary["c1"].CellNumber1);
				Assert.Equal(new ArrayList { "c1" }, kept.QCL);
				LorritorContacts.RefreshSyncContacts();
				WaitContacts(LorritorContactsListType.LocalSync, 1);
				LorritorAccountCodes.Refresh();
				LorritorAccountCodesRow support = WaitCodes(1).AccountCodesDictionary["a2"];
				Assert.Equal("Support", support.Name);
				Assert.Equal("442", support.AccountCode);

				// purged: no contacts, no last synced set
				Clear();
				// Purge empties both the user contacts and the last synced set.
				LorritorContacts.PurgeContacts();
				WaitContacts(LorritorContactsListType.User, 0);
				LorritorContacts.RefreshSyncContacts();
				WaitContacts(LorritorContactsListType.LocalSync, 0);
			}
		}
	}

	/// <summary>
	/// The service's store: the load and save branches of call log, contacts, quick contacts,
	/// archive and account codes that BrivaZoTests does not go through. As there, the service object
	/// is made without its constructor and its private members are reached by reflection; only members
	/// that touch no static queue of the service are called, so a service running in another test is
	/// not disturbed.
	/// </summary>
	public class VoiceMailStoreTests : IDisposable
	{
		/// <summary>
		/// A new folder for each instance keeps each test's database apart; Dispose removes it and
		/// ignores an IOException if a file is still held.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "VoiceMailStoreTests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// One connection serves every service a test makes, so different users write the same
		/// database; it is opened on the first NewService call.
		/// </summary>
		private SQLiteConnection connection = null;

		public VoiceMailStoreTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			if (connection != null)
			{
				connection.Close();
			}
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>A service object for the user given, on the test folder's database (with its tables unless told).</summary>
		private CoreTelephony NewService(string user, bool tables = true)
		{
			// GetUninitializedObject skips the constructor, so only the fields set below have
			// values; every other field stays null or zero.
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
			if (connection == null)
			{
				connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "CoreTelephony.db"));
				connection.Open();
				// Passing false leaves the database without tables, for the missing-table test; it
				// only matters on the first call, because later calls reuse the open connection.
				if (tables)
				{
					// Called with no instance, before any service is set up.
					Call(null, "CreateDatabaseTables", connection);
				}
			}
			Set(service, "sqlLiteConnection", connection);
			Set(service, "currentUserName", user);
			Set(service, "callLogList", new LorritorCallLogList());
			Set(service, "contacts", new LorritorContacts());
			Set(service, "accountCodes", new LorritorAccountCodes());
			return service;
		}

		private static LorritorCallLogRow CallRow(string id, string number)
		{
			LorritorCallLogRow row = new LorritorCallLogRow();
			row.Id = id;
			row.Number = number;
			row.CallLogType = LorritorCallLogType.OutBoundConnect;
			return row;
		}

		private static LorritorContactRow Contact(string id, string firstName)
		{
			LorritorContactRow row = new LorritorContactRow();
			row.Id = id;
			row.FirstName = firstName;
			return row;
		}

		private LorritorContacts LoadContacts(CoreTelephony service)
		{
			// After the load, the contacts field is read again to get whatever LoadContactData
			// left there.
			Call(service, "LoadContactData");
			return (LorritorContacts)Get(service, "contacts");
		}

		[Fact]
		public void CallLogIsWrittenWholeAgainAfterADelete()
		{
			CoreTelephony service = NewService("alice");
			LorritorCallLogList list = (LorritorCallLogList)Get(service, "callLogList");
			foreach (string id in new string[] { "r1", "r2", "r3" })
			{
				// Ids r1, r2 and r3 get numbers 555001, 555002 and 555003; removing index 1 drops
				// r2, so the reload holds r1 and then 555003.
				LorritorCallLogRow row = CallRow(id, "55500" + id.Substring(1));
				list.Items.Add(row);
				Call(service, "SaveCallLogRow", connection, row);
			}

			list.Items.RemoveAt(1);
			// SaveCallLog writes the whole list again, so the removed row is gone from the store
			// as well.
			Call(service, "SaveCallLog");
			Call(service, "LoadCallLog");
			ArrayList loaded = ((LorritorCallLogList)Get(service, "callLogList")).Items;
			Assert.Equal(2, loaded.Count);
			Assert.Equal("r1", ((LorritorCallLogRow)loaded[0]).Id);
			Assert.Equal("555003", ((LorritorCallLogRow)loaded[1]).Number);

			((LorritorCallLogList)Get(service, "callLogList")).Items.Clear();
			// Saving an empty list and loading it back gives an empty log.
			Call(service, "SaveCallLog");
			Call(service, "LoadCallLog");
			Assert.Empty(((LorritorCallLogList)Get(service, "callLogList")).Items);

			// a row saved without a store is dropped quietly
			Call(service, "SaveCallLogRow", null, CallRow("r4", "1"));
			Call(service, "LoadCallLog");
			Assert.Empty(((LorritorCallLogList)Get(service, "callLogList")).Items);
		}

		[Fact]
		public void CallLogOfAStoreWithoutItsTableLoadsEmptyAndTheErrorGoesOn()
		{
			CoreTelephony service = NewService("alice", false);
			((LorritorCallLogList)Get(service, "callLogList")).Items.Add(CallRow("r1", "1"));

			// The load fails on the missing table, and the row added before it is gone afterwards
			// as well.
			Assert.Throws<SQLiteException>(() => Call(service, "LoadCallLog"));
			Assert.Empty(((LorritorCallLogList)Get(service, "callLogList")).Items);
		}

		[Fact]
		public void ContactRowSavedAloneIsWrittenAgainOrRemoved()
		{
			CoreTelephony service = NewService("alice");
			LorritorContacts contacts = (LorritorContacts)Get(service, "contacts");
			contacts.ContactDictionary.Add("c1", Contact("c1", "Ann"));
			contacts.ContactDictionary.Add("c2", Contact("c2", "Bob"));
			Call(service, "SaveContacts");

			LorritorContacts changed = LoadContacts(service);
			changed.ContactDictionary["c1"].FirstName = "Anna";
			changed.ContactDictionary["c1"].CellNumber1 = "5557777";
			// Saving c1 alone writes its changes and must leave c2 as it was.
			service.SaveContactRow(changed, changed.ContactDictionary["c1"]);
			LorritorContacts loaded = LoadContacts(service);
			Assert.Equal("Anna", loaded.ContactDictionary["c1"].FirstName);
			Assert.Equal("5557777", loaded.ContactDictionary["c1"].CellNumber1);
			Assert.Equal("Bob", loaded.ContactDictionary["c2"].FirstName);

			LorritorContactRow bob = loaded.ContactDictionary["c2"];
			loaded.ContactDictionary.Remove("c2");
			// A row no longer in the dictionary is deleted from the store when it is saved alone.
			service.SaveContactRow(loaded, bob);
			Assert.Equal(new string[] { "c1" }, new ArrayList(LoadContacts(service).ContactDictionary.Keys).ToArray(typeof(string)));

			// another user's store is not touched
			CoreTelephony other = NewService("bob");
			// Saving as bob with null contacts leaves alice's c1 unchanged, and bob's store still
			// loads empty.
			other.SaveContactRow(null, Contact("c1", "Other"));
			Assert.Equal("Anna", LoadContacts(service).ContactDictionary["c1"].FirstName);
			Assert.Empty(LoadContacts(other).ContactDictionary);
		}

		[Fact]
		public void QuickContactListEntryIsAddedOnceAndRemoved()
		{
			CoreTelephony service = NewService("alice");
			// Adding c1 twice keeps one entry, entries stay in the order first added, and false
			// removes one.
			service.SaveQCLRow(null, "c1", true);
			service.SaveQCLRow(null, "c1", true);
			service.SaveQCLRow(null, "c2", true);
			Assert.Equal(new ArrayList { "c1", "c2" }, LoadContacts(service).QCL);

			service.SaveQCLRow(null, "c1", false);
			Assert.Equal(new ArrayList { "c2" }, LoadContacts(service).QCL);
		}

		[Fact]
		public void ArchivedContactsKeepTheirChangeAndTime()
		{
			CoreTelephony service = NewService("alice");
			LorritorContactRow ann = Contact("c1", "Ann");
			ann.PhotoUri = new Uri("http://127.0.0.1/ann.png");
			// One second back, with one second ahead in the check, gives a window around the
			// archive time.
			DateTime before = DateTime.Now.AddSeconds(-1);

			Assert.True(service.AddArchiveContacts(ann, LorritorContactArchiveState.EditedLocal));
			Assert.True(service.AddArchiveContacts(ann, LorritorContactArchiveState.DeleteLocal));
			LorritorContacts archive = new LorritorContacts();
			// Reads the ArchiveContacts table into archive; its rows are keyed by their archive
			// row id, as the loop checks.
			Call(service, "ReadContactTable", "ArchiveContacts", archive, true);

			Assert.Equal(2, archive.ContactDictionary.Count);
			foreach (string key in archive.ContactDictionary.Keys)
			{
				LorritorContactRow row = archive.ContactDictionary[key];
				Assert.Equal(key, row.ArchiveRowID);
				Assert.Equal("c1", row.Id);
				Assert.Equal("http://127.0.0.1/ann.png", row.PhotoUri.ToString());
				Assert.True(row.ArchiveTimestamp > before && row.ArchiveTimestamp < DateTime.Now.AddSeconds(1));
			}
			ArrayList states = new ArrayList();
			foreach (LorritorContactRow row in archive.ContactDictionary.Values)
			{
				states.Add(row.ArchiveState);
			}
			Assert.Contains(LorritorContactArchiveState.EditedLocal, states.ToArray());
			Assert.Contains(LorritorContactArchiveState.DeleteLocal, states.ToArray());

			// nothing to keep, or nobody to keep it for
			Assert.False(service.AddArchiveContacts(null, LorritorContactArchiveState.NewLocal));
			Assert.False(NewService("").AddArchiveContacts(ann, LorritorContactArchiveState.NewLocal));
		}

		[Fact]
		public void AccountCodesSavedReplaceTheUsersPreviousCodes()
		{
			CoreTelephony alice = NewService("alice");
			CoreTelephony bob = NewService("bob");
			LorritorAccountCodes codes = new LorritorAccountCodes();
			foreach (string id in new string[] { "a1", "a2" })
			{
				LorritorAccountCodesRow row = new LorritorAccountCodesRow();
				row.Id = id;
				row.Name = "Code " + id;
				row.AccountCode = id.Substring(1);
				codes.AccountCodesDictionary.Add(id, row);
			}
			// Both users save the same codes object; alice's second save must replace only her own
			// rows.
			Set(alice, "accountCodes", codes);
			Call(alice, "SaveAccountCodes");
			Set(bob, "accountCodes", codes);
			Call(bob, "SaveAccountCodes");

			codes.AccountCodesDictionary.Remove("a1");
			codes.AccountCodesDictionary["a2"].AccountCode = "22";
			Call(alice, "SaveAccountCodes");
			// the list goes with the dictionary it was saved from
			Assert.Single(codes.AccountCodesList);

			Call(alice, "LoadAccountCodes");
			LorritorAccountCodes loaded = (LorritorAccountCodes)Get(alice, "accountCodes");
			Assert.Equal(new string[] { "a2" }, new ArrayList(loaded.AccountCodesDictionary.Keys).ToArray(typeof(string)));
			Assert.Equal("22", loaded.AccountCodesDictionary["a2"].AccountCode);
			Assert.Single(loaded.AccountCodesList);
			Call(bob, "LoadAccountCodes");
			Assert.Equal(2, ((LorritorAccountCodes)Get(bob, "accountCodes")).AccountCodesDictionary.Count);
		}

		[Fact]
		public void WithoutAUserNothingIsLoaded()
		{
			// alice stores contacts and a synced set, so there is data an empty user name must not
			// reach.
			CoreTelephony alice = NewService("alice");
			LorritorContacts contacts = (LorritorContacts)Get(alice, "contacts");
			contacts.ContactDictionary.Add("c1", Contact("c1", "Ann"));
			Call(alice, "SaveContacts");
			Call(alice, "SaveSyncContacts", contacts);

			CoreTelephony nobody = NewService("");
			LorritorAccountCodes codes = new LorritorAccountCodes();
			Set(nobody, "accountCodes", codes);
			LorritorContacts kept = (LorritorContacts)Get(nobody, "contacts");

			Call(nobody, "LoadAccountCodes");
			Call(nobody, "LoadContactData");
			LorritorContacts sync = (LorritorContacts)Call(nobody, "LoadSyncContacts");

			// With an empty user name, both loads leave the fields as the very same objects, and
			// LoadSyncContacts returns an empty LocalSync list.
			Assert.Same(codes, Get(nobody, "accountCodes"));
			Assert.Same(kept, Get(nobody, "contacts"));
			Assert.Empty(sync.ContactDictionary);
			Assert.Equal(LorritorContactsListType.LocalSync, sync.ContactsListType);
		}

		[Fact]
		public void SyncIsRefusedWhenTheLocalContactsAreGoneButTheLastSyncHadMany()
		{
			CoreTelephony service = NewService("alice");
			LorritorContacts synced = new LorritorContacts();
			// Eleven contacts in the last synced set and none stored locally make
			// PrepareContactsForSync refuse and give the count in its message.
			for (int i = 0; i < 11; i++)
			{
				synced.ContactDictionary.Add("c" + i, Contact("c" + i, "Name" + i));
			}
			Call(service, "SaveSyncContacts", synced);

			string message = "";
			Assert.False(service.PrepareContactsForSync(ref message));
			Assert.Contains("The last sync included 11 contacts.", message);

			// with a local contact, or with few synced ones, the sync goes ahead
			LorritorContacts contacts = (LorritorContacts)Get(service, "contacts");
			contacts.ContactDictionary.Add("c1", Contact("c1", "Ann"));
			Call(service, "SaveContacts");
			message = "";
			// With one local contact the sync goes ahead and the message stays empty.
			Assert.True(service.PrepareContactsForSync(ref message));
			Assert.Equal("", message);

			CoreTelephony bob = NewService("bob");
			synced.ContactDictionary.Clear();
			synced.ContactDictionary.Add("c1", Contact("c1", "Ann"));
			Call(bob, "SaveSyncContacts", synced);
			// bob has no local contacts but only one synced one, so his sync goes ahead.
			Assert.True(bob.PrepareContactsForSync(ref message));
		}
	}
}

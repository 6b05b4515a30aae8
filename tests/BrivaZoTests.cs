/*
 * Tests for the BrivaZo core service, which is created with
 * FormatterServices.GetUninitializedObject so that no constructor runs. Its private fields and
 * methods are then set and called by reflection through the Get, Set and Call helpers. Each test
 * that needs storage gets a fresh temporary folder and a SQLite database with the service's own
 * tables. Some tests assign the static CoreTelephony.StationSettings or
 * CoreTelephony.CoreTelephonySettings first, because that state is shared by every service object.
 * The tests also cover the dynamic-list assembly, the dialing rules, and the UDP and TCP socket
 * wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Lorritor.CoreServices.BrivaZo;
using Lorritor.CoreServices.BrivaZo.Sockets;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.AccountCodes;
using Lorritor.CoreServices.ElroZo.Tapi.CallLog;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The core service (BrivaZo): its settings file, its SQLite store, the assembly of dynamic
	/// lists and the dialing rules. The service object is made without its constructor (which opens
	/// the remoting channel), and its private members are reached by reflection.
	/// </summary>
	public class BrivaZoTests : IDisposable
	{
		/// <summary>
		/// Static is included so the same flags find static members such as CreateDatabaseTables,
		/// and NonPublic reaches the private fields and handlers.
		/// </summary>
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// The GUID makes the folder unique, and xUnit builds a new instance for each test, so each
		/// test writes its database and settings files to its own folder.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "BrivaZoTests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Kept so that Dispose can close the database that NewService opened; only the most recent
		/// connection is held.
		/// </summary>
		private SQLiteConnection connection = null;

		public BrivaZoTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			// The connection is closed before the folder is deleted, so the database file is no
			// longer held open when it is removed.
			if (connection != null)
			{
				connection.Close();
			}
			// A folder that still cannot be removed is left behind rather than failing the test.
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// Members are always looked up on CoreTelephony, whatever the target is; a null target
		/// reads a static field.
		/// </summary>
		internal static object Get(object target, string name)
		{
			return typeof(CoreTelephony).GetField(name, Any).GetValue(target);
		}

		internal static void Set(object target, string name, object value)
		{
			typeof(CoreTelephony).GetField(name, Any).SetValue(target, value);
		}

		/// <summary>
		/// GetMethod matches by name only, so the named method must not be overloaded or the lookup
		/// throws an ambiguity error.
		/// </summary>
		internal static object Call(object target, string name, params object[] args)
		{
			try
			{
				return typeof(CoreTelephony).GetMethod(name, Any).Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				// Unwrapping the reflection wrapper lets Assert.Throws and the test runner see the
				// exception the service method actually threw.
				throw ex.InnerException;
			}
		}

		/// <summary>
		/// A service object for user "alice" on a new database in the test folder.
		/// </summary>
		private CoreTelephony NewService()
		{
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
			connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "CoreTelephony.db"));
			connection.Open();
			// The table-creation method is static, so it is invoked with a null target on the open
			// connection.
			Call(null, "CreateDatabaseTables", connection);
			Set(service, "sqlLiteConnection", connection);
			Set(service, "currentUserName", "alice");
			return service;
		}

		private static VspMessage Message(string body)
		{
			VspMessage msg = new VspMessage();
			// Bodies are split on '|', and this helper is also used for the dial message built in
			// a later test.
			msg.ParseMessage(VspMsgType.DynamicListResponse, body, '|');
			return msg;
		}

		[Fact]
		public void SettingsRoundTripKeepsStoredValuesAndDropsRunTimeState()
		{
			CoreTelephonySettings settings = new CoreTelephonySettings();
			settings.ExtensionSettings.NspPrivateIPAddress = "127.0.0.1";
			settings.ExtensionSettings.Extension = "205";
			settings.ExtensionSettings.Password = "4321";
			settings.ConnectionStart = 16000;
			settings.KeepHeartbeatActive = true;
			settings.ForwardMessageTSP = true;
			settings.WindowLocation = new Point(10, 20);
			settings.WindowSize = new Size(300, 200);
			// IsDatabaseOwner is set here so the round trip can show that it comes back false,
			// which means it is not written to the file.
			settings.IsDatabaseOwner = true;
			string file = Path.Combine(folder, "CoreTelephonySettings.xml");

			settings.Save(file);
			CoreTelephonySettings back = CoreTelephonySettings.Load(file);

			Assert.Equal("127.0.0.1", back.ExtensionSettings.NspPrivateIPAddress);
			Assert.Equal("205", back.ExtensionSettings.Extension);
			// The plain password is not compared; the loaded object holds the encoded form, so the
			// expected value is produced with the same encoder.
			Assert.Equal(ExtensionSettings.EncodePassword("4321"), back.ExtensionSettings.EncodedPassword);
			Assert.Equal(16000, back.ConnectionStart);
			Assert.True(back.KeepHeartbeatActive);
			Assert.True(back.ForwardMessageTSP);
			Assert.Equal(new Point(10, 20), back.WindowLocation);
			Assert.Equal(new Size(300, 200), back.WindowSize);
			Assert.False(back.IsDatabaseOwner);
			// Loading a file that does not exist yields defaults instead of throwing; here
			// ConnectionStart comes back as 15001, not the 16000 that was saved elsewhere.
			Assert.Equal(15001, CoreTelephonySettings.Load(Path.Combine(folder, "missing.xml")).ConnectionStart);
		}

		[Fact]
		public void ContactsAndQuickContactListLoadAsSaved()
		{
			CoreTelephony service = NewService();
			LorritorContacts contacts = new LorritorContacts();
			LorritorContactRow ann = new LorritorContactRow();
			ann.Id = "c1";
			ann.FirstName = "Ann";
			ann.WorkNumber1 = "5551234";
			// The favourite index and the quick-list flag are stored columns, and the asserts
			// below check that each one survives the round trip.
			ann.WorkNumberFav = 1;
			ann.IncludeInQCL = true;
			LorritorContactRow bob = new LorritorContactRow();
			bob.Id = "c2";
			bob.LastName = "Bob";
			bob.PhotoUri = new Uri("http://127.0.0.1/bob.png");
			contacts.ContactDictionary.Add(ann.Id, ann);
			contacts.ContactDictionary.Add(bob.Id, bob);
			contacts.QCL.Add("c1");
			Set(service, "contacts", contacts);

			Call(service, "SaveContacts");
			// Clearing the field proves that the values asserted below come from the database
			// rather than from the object that was saved.
			Set(service, "contacts", null);
			Call(service, "LoadContactData");
			LorritorContacts loaded = (LorritorContacts)Get(service, "contacts");

			Assert.Equal(2, loaded.ContactDictionary.Count);
			Assert.Equal("Ann", loaded.ContactDictionary["c1"].FirstName);
			Assert.Equal("5551234", loaded.ContactDictionary["c1"].WorkNumber1);
			Assert.Equal(1, loaded.ContactDictionary["c1"].WorkNumberFav);
			Assert.True(loaded.ContactDictionary["c1"].IncludeInQCL);
			// Ann was saved without a photo and comes back with a null Uri, while Bob's photo
			// address is restored as text.
			Assert.Null(loaded.ContactDictionary["c1"].PhotoUri);
			Assert.Equal("http://127.0.0.1/bob.png", loaded.ContactDictionary["c2"].PhotoUri.ToString());
			Assert.Equal(new ArrayList { "c1" }, loaded.QCL);

			Call(service, "SaveSyncContacts", loaded);
			LorritorContacts sync = (LorritorContacts)Call(service, "LoadSyncContacts");
			// Contacts loaded from the sync store are tagged LocalSync, whichever list was saved
			// into it.
			Assert.Equal(LorritorContactsListType.LocalSync, sync.ContactsListType);
			Assert.Equal(2, sync.ContactDictionary.Count);
		}

		[Fact]
		public void CallLogAccountCodesAndStationDataLoadAsSaved()
		{
			CoreTelephony service = NewService();
			LorritorCallLogRow call = new LorritorCallLogRow();
			call.Id = "r1";
			call.Number = "5551234";
			call.Duration = "00:01:05";
			call.CallLogType = LorritorCallLogType.InboundConnect;
			LorritorAccountCodes codes = new LorritorAccountCodes();
			LorritorAccountCodesRow code = new LorritorAccountCodesRow();
			code.Id = "a1";
			code.Name = "Sales";
			code.AccountCode = "42";
			codes.AccountCodesDictionary.Add(code.Id, code);
			Set(service, "accountCodes", codes);
			// StationSettings is static, so this test installs its own instance before the
			// settings are saved and reloaded.
			CoreTelephony.StationSettings = new StationSettings();
			CoreTelephony.StationSettings.CallSequence = 17;
			CoreTelephony.StationSettings.ManageGreetings.Greeting1Name = "Morning";

			// The call-log row is written with the connection passed in explicitly, unlike the
			// other save methods, which take no arguments.
			Call(service, "SaveCallLogRow", connection, call);
			Call(service, "SaveAccountCodes");
			Call(service, "SaveStationSettings");
			Call(service, "LoadCallLog");
			Call(service, "LoadAccountCodes");
			Call(service, "LoadStationSettings");

			// LoadCallLog puts rows into callLogList, and the single saved row is read back as the
			// first item.
			LorritorCallLogRow loadedCall = (LorritorCallLogRow)((LorritorCallLogList)Get(service, "callLogList")).Items[0];
			Assert.Equal("5551234", loadedCall.Number);
			Assert.Equal("00:01:05", loadedCall.Duration);
			Assert.Equal(LorritorCallLogType.InboundConnect, loadedCall.CallLogType);
			Assert.Equal("42", ((LorritorAccountCodes)Get(service, "accountCodes")).AccountCodesDictionary["a1"].AccountCode);
			Assert.Equal(17, CoreTelephony.StationSettings.CallSequence);
			Assert.Equal("Morning", CoreTelephony.StationSettings.ManageGreetings.Greeting1Name);
		}

		[Fact]
		public void DynamicListTemplateAssemblesPartsIntoRows()
		{
			DynamicListTemplate template = new DynamicListTemplate(DynamicListType.ExtensionList);
			template.DynamicList.Schema.Add(new DynamicListSchema("EXTENSION", DynamicListDataType.String, ""));
			template.DynamicList.Schema.Add(new DynamicListSchema("NAME", DynamicListDataType.String, ""));
			template.DynamicList.Schema.Add(new DynamicListSchema("PORT", DynamicListDataType.Long, "0"));
			// Each DATA field is one '~'-separated record in schema order. Bob's PORT is empty,
			// and the asserts key each row by its first field.
			VspMessage first = Message("MSG_BEG|VSP|LIST|0|STATUS|1|DATA|201~Ann~3~|DATA|202~Bob~~|MSG_END|VSP|");
			VspMessage last = Message("MSG_BEG|VSP|LIST|0|STATUS|4|DATA|203~Carol~5~|MSG_END|VSP|");

			Assert.Equal(DynamicListType.ExtensionList, DynamicListTemplate.GetMessageDynamicListType(first));
			template.ProcessDynamicListMessage(first);
			// After only the part with STATUS 1, the list is not yet complete; the part with
			// STATUS 4 then completes it.
			Assert.False(template.IsComplete());
			template.ProcessDynamicListMessage(last);

			Assert.True(template.IsComplete());
			Assert.Equal(3, template.DynamicList.DynamicListDataDictionary.Count);
			Assert.Equal("Ann", template.DynamicList.DynamicListDataDictionary["201"].DynamicListRowDataDictionary["NAME"]);
			// An empty Long field takes the schema default "0", while Carol's row keeps the "5" it
			// was sent with.
			Assert.Equal("0", template.DynamicList.DynamicListDataDictionary["202"].DynamicListRowDataDictionary["PORT"]);
			Assert.Equal("5", template.DynamicList.DynamicListDataDictionary["203"].DynamicListRowDataDictionary["PORT"]);
		}

		[Fact]
		public void DynamicListTemplateListFieldTakesTheRestOfTheRecord()
		{
			DynamicListTemplate template = new DynamicListTemplate(DynamicListType.AgentsLoggedInList);
			template.DynamicList.Schema.Add(new DynamicListSchema("DEPARTMENT", DynamicListDataType.String, ""));
			template.DynamicList.Schema.Add(new DynamicListSchema("AGENTS", DynamicListDataType.StringArray, ""));

			// This single part, with STATUS 5, completes the list on its own.
			template.ProcessDynamicListMessage(Message("MSG_BEG|VSP|LIST|10|STATUS|5|DATA|7~201~202~|MSG_END|VSP|"));

			Assert.True(template.IsComplete());
			// With a StringArray field last in the schema, record "7~201~202~" gives DEPARTMENT
			// "7", and AGENTS collects every remaining field joined with '|'.
			Assert.Equal("201|202", template.DynamicList.DynamicListDataDictionary["7"].DynamicListRowDataDictionary["AGENTS"]);
		}

		[Fact]
		public void DialPrefixesMapToCoLineGroups()
		{
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));

			// The dial prefixes 9, 71 and 72 give groups 1, 4 and 8, and prefix 5, which has no
			// group, gives "0".
			Assert.Equal("1", Call(service, "GetCoLineGroup", "9"));
			Assert.Equal("4", Call(service, "GetCoLineGroup", "71"));
			Assert.Equal("8", Call(service, "GetCoLineGroup", "72"));
			Assert.Equal("0", Call(service, "GetCoLineGroup", "5"));
		}

		[Fact]
		public void CoLinePrefixIsStrippedAndPunctuationTurnedIntoDialCharacters()
		{
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
			// coLines and lorritorLinks are the lists GetCallParameters consults; since no
			// constructor ran, they are filled in by hand.
			Set(service, "coLines", new ArrayList { "9" });
			Set(service, "lorritorLinks", new ArrayList());
			CoreTelephony.StationSettings = new StationSettings();
			// The nulls are placeholders that the method fills in, and reflection copies them back
			// into this same array.
			object[] args = new object[] { "9,555-1234#", null, null, null };

			bool found = (bool)Call(service, "GetCallParameters", args);

			Assert.True(found);
			// Tracing "9,555-1234#": the "9" line prefix is removed, the comma becomes 'P', the
			// dash is dropped and '#' is kept.
			Assert.Equal("P5551234#", args[1]);
			Assert.Equal("1", args[2]);
			Assert.Equal("", args[3]);
		}

		[Fact]
		public void DialGetsCallIdFromExtensionAndSequence()
		{
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
			CoreTelephony.CoreTelephonySettings = new CoreTelephonySettings();
			CoreTelephony.CoreTelephonySettings.ExtensionSettings.Extension = "12";
			CoreTelephony.StationSettings = new StationSettings();
			CoreTelephony.StationSettings.CallSequence = 6;
			VspMessage dial = Message("MSG_BEG|VSP|MSG_TYP|" + ((int)PassthroughMessageType.Dial).ToString() + "|MSG_END|VSP|");

			VspMessage stamped = (VspMessage)Call(service, "PreProcessDialMessage", dial);
			// The parameters are merged before reading so that the stamped CALL_ID can be found
			// with GetMessageValue.
			stamped.MergeParameters();

			Assert.Equal("1001200007", stamped.GetMessageValue("CALL_ID"));
			// Dialing advances the shared sequence from 6 to 7, and CALL_ID is built from
			// extension "12" together with that sequence.
			Assert.Equal(7, CoreTelephony.StationSettings.CallSequence);
		}

		[Fact]
		public void RemoteModeTakesPortStatusFromTheSwitchsPublicAddress()
		{
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
			// The original static settings are saved here and put back in the finally block, so
			// later tests see them unchanged.
			CoreTelephonySettings settings = CoreTelephony.CoreTelephonySettings;
			CoreTelephony.CoreTelephonySettings = new CoreTelephonySettings();
			CoreTelephony.CoreTelephonySettings.ExtensionSettings.LocalOperatingMode = false;
			// The private address differs from the broadcast's source; the test name holds that in
			// remote mode the status is taken from the public address.
			CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPrivateIPAddress = "192.0.2.1";
			CoreTelephony.CoreTelephonySettings.ExtensionSettings.NspPublicIPAddress = "127.0.0.1";
			// The loop reads the raw queue, its synchronized wrapper, the wait handle, the client
			// list and the timer, so each is set by hand.
			Queue queue = new Queue();
			Set(service, "clientQ", queue);
			Set(service, "clientSynchQ", Queue.Synchronized(queue));
			Set(service, "clientQHandle", new AutoResetEvent(false));
			Set(service, "clientListDictionary", new Dictionary<int, ClientConnection>());
			Set(service, "timer", new System.Timers.Timer());
			Set(service, "attemptConnect", true);
			Set(service, "runInBackground", true);
			// a port status broadcast from 127.0.0.1 (bytes 7 to 10), with one byte of port states
			byte[] status = new byte[18];
			status[4] = (byte)VspMsgType.PortUpdate;
			status[7] = 127;
			status[10] = 1;
			queue.Enqueue(status);
			Thread loop = new Thread(() => Call(service, "ClientQueueLoop"));
			loop.Start();
			try
			{
				// The test polls for up to five seconds, 50 times 100 ms, for the loop to clear
				// attemptConnect after handling the broadcast.
				for (int i = 0; i < 50 && (bool)Get(service, "attemptConnect"); i++)
				{
					Thread.Sleep(100);
				}
				Assert.False((bool)Get(service, "attemptConnect"));
				Assert.True(CoreTelephony.CoreTelephonySettings.LastPortStatusUpdate > DateTime.Now.AddSeconds(-10));
			}
			finally
			{
				// Clearing runInBackground lets ClientQueueLoop return, so Join does not hang.
				Set(service, "runInBackground", false);
				loop.Join();
				((System.Timers.Timer)Get(service, "timer")).Dispose();
				CoreTelephony.CoreTelephonySettings = settings;
			}
		}

		[Fact]
		public void UdpReceiveSocketGoesOnAfterItsHandlerThrows()
		{
			// The handler runs on the socket's receive thread, so every access to the list takes
			// its lock.
			int port = CallsTests.FreeUdpPort();
			ReceiveSocket socket = new ReceiveSocket(IPAddress.Any, port, ProtocolType.Udp);
			List<byte> got = new List<byte>();
			// the handler throws on the first datagram
			socket.OnReceiveMessage += delegate(byte[] m) { lock (got) got.Add(m[0]); if (m[0] == 1) throw new InvalidOperationException(); };
			socket.Connect();
			using (UdpClient client = new UdpClient())
			{
				for (byte b = 1; b <= 3; b++)
				{
					client.Send(new byte[] { b }, 1, new IPEndPoint(IPAddress.Loopback, port));
				}
				// The test waits up to five seconds for all three datagrams, then expects them in
				// order, which shows the exception on byte 1 did not stop reception.
				for (int i = 0; i < 50 && got.Count < 3; i++)
				{
					Thread.Sleep(100);
				}
			}
			socket.Disconnect();
			lock (got) Assert.Equal(new List<byte> { 1, 2, 3 }, got);
		}

		[Fact]
		public void TcpSendSocketReconnectsOnSendOnceAListenerIsUp()
		{
			int port = BrireNiaTests.FreePort();
			SendSocket socket = new SendSocket(IPAddress.Loopback, port, ProtocolType.Tcp);
			// nothing listens yet: the first connect fails
			socket.Connect();
			Assert.False(socket.IsConnected());
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			try
			{
				// Send reconnects first and returns true once the listener accepts the connection.
				Assert.True(socket.Send(new byte[] { 1 }, 1));
				Assert.True(socket.IsConnected());
			}
			finally
			{
				socket.Disconnect();
				listener.Stop();
			}
		}

		[Fact]
		public void TspHandlerReleasesTheServiceLockWhenItThrows()
		{
			CoreTelephony service = (CoreTelephony)FormatterServices.GetUninitializedObject(typeof(CoreTelephony));
			CoreTelephonySettings settings = CoreTelephony.CoreTelephonySettings;
			// no settings: the handler throws at its first line
			CoreTelephony.CoreTelephonySettings = null;
			try
			{
				// The handler is called directly; because Call rethrows the inner exception,
				// Assert.Throws sees the NullReferenceException.
				Assert.Throws<NullReferenceException>(() => Call(service, "rcvCommandSocketTSP_OnReceiveMessage", new byte[] { 0 }));
			}
			finally
			{
				CoreTelephony.CoreTelephonySettings = settings;
			}
			// another thread gets the lock
			bool taken = false;
			// The check runs on another thread because Monitor locks are reentrant: the test
			// thread would get the lock even if the handler had never released it.
			Thread other = new Thread(() => taken = Monitor.TryEnter(service));
			other.Start();
			other.Join();
			Assert.True(taken);
		}
	}
}

/*
 * Drives the chat client's forms in this process: login, the contact tiles, the chat panes and the
 * settings dialog. The constructor points the client's settings file at a temporary folder and
 * resets the static login extension, own contact and contact list. It then puts a new
 * CoreTapiServer into ElroZoTapi's private static coreTapiServer field, with FakeService attached,
 * so the client's calls to the core service land in FakeService.Invoke. FakeService answers
 * GetExtensionSettings from its own Settings, records UpdateExtensionSettings and
 * SendTextMessageData calls, and returns defaults for everything else. Incoming messages are built
 * by Arrives from pipe-separated text and passed straight to MainChatForm's handler, and the
 * collection runs without parallelism because all this state is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;
using Lorritor.VIP7.PribeVel;
using Microsoft.Win32;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The chat client (005), one test per job, through its forms under the display the tests run
	/// in. The core service is a stand-in in this process: 003's CoreTapiServer with a fake
	/// attached, put where ElroZoTapi keeps its connection; the fake keeps the extension settings
	/// and writes down the instant messages sent. Messages from other extensions are parsed from
	/// their wire text and handed to MainChatForm as ElroZoTapi hands them over.
	/// </summary>
	[Collection("PribeVel")]
	public class PribeVelTests : IDisposable
	{
		/// <summary>
		/// Reflection handle on ElroZoTapi's private static connection field. The constructor sets
		/// it and Dispose clears it, so each test starts with a fresh server object.
		/// </summary>
		private static readonly FieldInfo Connection = typeof(ElroZoTapi).GetField("coreTapiServer", BindingFlags.NonPublic | BindingFlags.Static);
		private readonly FakeService service = new FakeService();
		private readonly string dir = Path.Combine(Path.GetTempPath(), "pribevel-" + Guid.NewGuid());

		public PribeVelTests()
		{
			Directory.CreateDirectory(dir);
			// The settings file lives in this test's folder, so one test never reads settings
			// saved by another. SettingsAreKeptAndUsed reads back what it saved itself.
			MainChatForm.SettingsFile = Path.Combine(dir, "PribeVel.dat");
			LoginFrm.loginExtension = "301";
			LorritorInstantMessaging.Myself = null;
			LorritorInstantMessaging.ContactList.Clear();
			Connection.SetValue(null, new CoreTapiServer());
			CoreTapiServer.AttachServer(service.Server);
		}

		public void Dispose()
		{
			// Undoes the constructor: detaches the server, clears the static field, then removes
			// the folder with the settings file and any saved chats.
			CoreTapiServer.DetachServer();
			Connection.SetValue(null, null);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void LoginKeepsTheExtensionRefusesLettersAndUpdatesTheSettingsForAnotherExtension()
		{
			// Passing null only reads the value, so the finally can write the old registry values
			// back.
			object extension0 = Kept("Extension", null);
			object password0 = Kept("Password", null);
			try
			{
				Kept("Extension", "301");
				Kept("Password", "1234");
				// GetExtensionSettings returns these values, and they match the registry, so the
				// first login has nothing to update.
				service.Settings.Extension = "301";
				service.Settings.Password = "1234";
				using (LoginFrm login = new LoginFrm())
				{
					login.Show();
					Application.DoEvents();
					TextBox extension = Find<TextBox>(login, "txExtension");
					Assert.IsType<NumericTextBox>(extension);
					Assert.Equal("301", extension.Text);
					Assert.Equal("1234", Find<TextBox>(login, "txPassword").Text);

					Find<Button>(login, "loginBtn").PerformClick();
					Assert.Equal(DialogResult.OK, login.DialogResult);
					// Logging in with the stored extension makes no UpdateExtensionSettings call.
					Assert.Empty(service.Updated);

					// A different extension makes login call UpdateExtensionSettings once, with
					// 302. After that the form holds 302 in loginExtension and in the registry.
					extension.Text = "302";
					Find<Button>(login, "loginBtn").PerformClick();
					Assert.Equal("302", Assert.Single(service.Updated));
					Assert.Equal("302", LoginFrm.loginExtension);
				}
				Assert.Equal("302", Kept("Extension", null));
				// Digits raises NumericTextBox's OnKeyPress directly. A key the box refuses comes
				// back with Handled set.
				Assert.True(new Digits().Refuses('a'));
				Assert.False(new Digits().Refuses('7'));
			}
			finally
			{
				// Where no value existed before, an empty string is written back; the value is not
				// deleted.
				Kept("Extension", extension0 ?? "");
				Kept("Password", password0 ?? "");
			}
		}

		[Fact]
		public void ContactsShowTheirPresenceFollowItSortAndAreFound()
		{
			Contact("202", "Alice", LorritorInstantMessagingContactState.Available);
			Contact("203", "Bob", LorritorInstantMessagingContactState.Busy);
			Contact("204", "Carol", LorritorInstantMessagingContactState.Available);
			using (MainChatForm form = new MainChatForm())
			{
				form.Show();
				Application.DoEvents();
				// Showing asks each contact for its state.
				Assert.Equal(new[] { "202", "203", "204" }, service.Sent("QUERY").Select(m => Value(m, "EXT")).OrderBy(e => e));
				// While a contact has no quote text, the quote label shows its state name.
				Assert.Equal("Busy", Find<Label>(Tile(form, "203"), "quote").Text);

				// STATE 2 arrives for 203, and both the contact row and its tile follow the new
				// state.
				form.LorritorInstantMessaging_InstantMessageEvent(Arrives("MSG_TYP|INFO|TEXTIP|127.0.0.1|EXT|301|ORIG|203|NAME|Bob|QUOTE||STATE|2"));
				Assert.Equal(LorritorInstantMessagingContactState.Quiet, LorritorInstantMessaging.ContactList["203"].State);
				Assert.Equal("Quiet", Find<Label>(Tile(form, "203"), "quote").Text);

				// A query is answered with our own state.
				form.LorritorInstantMessaging_InstantMessageEvent(Arrives("MSG_TYP|QUERY|TEXTIP|127.0.0.1|EXT|301|ORIG|204|NAME|Carol|QUOTE|Lunch|STATE|3"));
				// The reply is an INFO addressed to the asker (EXT 204), sent from 301 with STATE
				// 0. The QUOTE carried by the query (Lunch) is shown on the asker's tile.
				string[] answer = service.Sent("INFO").Last();
				Assert.Equal("204", Value(answer, "EXT"));
				Assert.Equal("301", Value(answer, "ORIG"));
				Assert.Equal("0", Value(answer, "STATE"));
				Assert.Equal("Lunch", Find<Label>(Tile(form, "204"), "quote").Text);

				// An extension not in the list joins it.
				form.LorritorInstantMessaging_InstantMessageEvent(Arrives("MSG_TYP|INFO|TEXTIP|127.0.0.1|EXT|301|ORIG|1999|NAME|Adam|QUOTE||STATE|1"));
				// 1999 was not in the list, and an INFO from it adds a tile.
				Assert.NotNull(Tile(form, "1999"));

				// The tile's name label carries the sort menu, whose items are looked up by name.
				ToolStripItemCollection sortMenu = Find<Label>(Tile(form, "202"), "name").ContextMenuStrip.Items;
				sortMenu["sortByNameMenuItem"].PerformClick();
				Assert.Equal(new[] { "Adam", "Alice", "Bob", "Carol" }, Names(form));
				sortMenu["sortByExtMenuItem"].PerformClick();
				// Extensions compare as numbers, so 1999 comes after 204; compared as text, "1999"
				// would come first.
				Assert.Equal(new[] { "Alice", "Bob", "Carol", "Adam" }, Names(form));
				sortMenu["sortByStateMenuItem"].PerformClick();
				// By state, the 204 contact sorts last because its QUERY carried STATE 3, above
				// 1999's 1 and 203's 2.
				Assert.Equal(new[] { "Alice", "Adam", "Bob", "Carol" }, Names(form));

				using (SearchDlg search = new SearchDlg())
				{
					Find<TextBox>(search, "extensionTB").Text = "203";
					// Filling in only the extension box selects ByExt. SearchExtension is turned
					// into text with ToString before FindContact is called.
					Assert.Equal(SearchOptions.ByExt, search.SearchOption);
					Assert.Equal("Bob", form.FindContact(search.SearchOption, search.SearchExtension.ToString()).Contact.Name);

					Find<RadioButton>(search, "byNameRB").Checked = true;
					// A lower-case part of the name ("car") is enough to find the 204 contact by
					// name.
					Find<TextBox>(search, "nameTB").Text = "car";
					Assert.Equal(SearchOptions.ByName, search.SearchOption);
					Assert.Equal("204", form.FindContact(search.SearchOption, search.SearchName).Contact.ExtNumber);
				}
			}
		}

		[Fact]
		public void ChatsOpenSendReceiveInColourStackCollapseAndClose()
		{
			LorritorInstantMessagingContactRow alice = Contact("202", "Alice", LorritorInstantMessagingContactState.Available);
			LorritorInstantMessagingContactRow bob = Contact("203", "Bob", LorritorInstantMessagingContactState.Busy);
			using (MainChatForm form = new MainChatForm())
			{
				form.Show();
				Application.DoEvents();
				MyTableLayout layout = Find<MyTableLayout>(form, "chatLayout");

				// From a tile (what its double-click calls) ...
				Tile(form, "202").Chat(alice);
				ChatCtrl alicePane = form.matchChats["202"];
				Assert.Same(alicePane, form.opened[alice]);

				Find<TextBox>(alicePane, "messageBox").Text = "Hello Alice";
				Find<Button>(alicePane, "sendBtn").PerformClick();
				// The MSG goes to 202, from the logged-in 301, over the contact's loopback
				// address, and the typed text is the last element of the array.
				string[] sent = service.Sent("MSG").Last();
				Assert.Equal("202", Value(sent, "EXT"));
				Assert.Equal("301", Value(sent, "ORIG"));
				Assert.Equal("127.0.0.1", Value(sent, "TEXTIP"));
				Assert.Equal("Hello Alice", sent[sent.Length - 1]);
				Assert.Contains("Hello Alice", alicePane.chatDisplay.Text);

				// ... and from the hover card.
				using (PopupFrm card = new PopupFrm(null))
				{
					card.Contact = bob;
					card.Show();
					Find<Button>(card, "chatBtn").PerformClick();
				}
				ChatCtrl bobPane = form.matchChats["203"];
				Assert.Equal(2, layout.RowCount);

				form.LorritorInstantMessaging_InstantMessageEvent(Arrives("MSG_TYP|MSG|TEXTIP|127.0.0.1|EXT|301|ORIG|203|NAME|Bob|QUOTE||STATE|1|MSG|Hi there"));
				Assert.Contains("Bob (", bobPane.chatDisplay.Text);
				Assert.Contains("Hi there", bobPane.chatDisplay.Text);
				Assert.Contains(@"\red255\green0\blue0", bobPane.chatDisplay.Rtf); // Busy, in red
				Assert.Contains(@"\red0\green0\blue255", bobPane.chatDisplay.Rtf); // his message, in blue

				// The header's arrow collapses a pane to its header and opens it again.
				ButtonSpecNavigator arrow = alicePane.callBar.Button.ButtonSpecs[1];
				arrow.PerformClick();
				Assert.Equal(NavigatorMode.HeaderBarCheckButtonOnly, alicePane.callBar.NavigatorMode);
				// A collapsed pane's row shrinks to HEADERHEIGHT, and opening the pane again
				// restores FRAMEHEIGHT.
				Assert.Equal(MyTableLayout.HEADERHEIGHT, layout.RowStyles[layout.GetRow(alicePane)].Height);
				arrow.PerformClick();
				Assert.Equal(NavigatorMode.CustomPanel, alicePane.callBar.NavigatorMode);
				Assert.Equal(MyTableLayout.FRAMEHEIGHT, layout.RowStyles[layout.GetRow(alicePane)].Height);

				// Its cross closes it.
				alicePane.callBar.Button.ButtonSpecs[0].PerformClick();
				Assert.False(form.opened.ContainsKey(alice));
				Assert.False(form.matchChats.ContainsKey("202"));
				Assert.Equal(1, layout.RowCount);
				// Closing a pane removes it from both maps and drops its row, so the remaining
				// pane moves up to row 0.
				Assert.Same(bobPane, layout.GetControlFromPosition(0, 0));
			}
		}

		[Fact]
		public void SettingsAreKeptAndUsed()
		{
			LorritorInstantMessagingContactRow alice = Contact("202", "Alice", LorritorInstantMessagingContactState.Available);
			string saveDir = Path.Combine(dir, "chats");
			Directory.CreateDirectory(saveDir);
			using (MainChatForm form = new MainChatForm())
			{
				form.Show();
				Application.DoEvents();
				using (SettingDlg dlg = new SettingDlg())
				{
					// The fields are filled and the dialog accepted from its Shown handler, which
					// runs while EditSettings has the dialog open. DialogResult is checked once
					// EditSettings returns.
					dlg.Shown += delegate
					{
						Find<TextBox>(dlg, "saveDirTB").Text = saveDir;
						Find<CheckBox>(dlg, "playSoundChk").Checked = false;
						Find<CheckBox>(dlg, "sendAfterSelect").Checked = true;
						Find<TextBox>(dlg, "quoteEdit").Text = "Back in 5";
						// Adds the quote typed in quoteEdit to the quick messages, where it
						// becomes entry 0.
						Find<Button>(dlg, "addBtn").PerformClick();
						dlg.AcceptButton.PerformClick();
					};
					form.EditSettings(dlg);
					Assert.Equal(DialogResult.OK, dlg.DialogResult);
				}

				// A quick message picked in a pane is sent at once ("send after select") ...
				ChatCtrl pane = form.ActivateChat(alice, true);
				// Because send-after-select was turned on, choosing entry 0 sends it at once.
				Find<ComboBox>(pane, "quickMessages").SelectedIndex = 0;
				Assert.Equal("Back in 5", service.Sent("MSG").Last().Last());

				// ... and closing the pane saves the chat in the save folder.
				pane.callBar.Button.ButtonSpecs[0].PerformClick();
				// Closing the pane saves the chat as a single .rtf file whose name starts with the
				// extension and an underscore.
				Assert.Contains("Back in 5", File.ReadAllText(Assert.Single(Directory.GetFiles(saveDir, "202_*.rtf"))));
			}

			// The list is cleared so that the 202 contact can only come back from the saved
			// settings file.
			LorritorInstantMessaging.ContactList.Clear();
			using (MainChatForm again = new MainChatForm())
			{
				Assert.Equal(saveDir, again.settings.SaveDir);
				Assert.False(again.settings.PlaySound);
				Assert.True(again.settings.SendAfterSelect);
				Assert.Equal(new[] { "Back in 5" }, again.settings.Quotes);
				Assert.Equal("Alice", LorritorInstantMessaging.ContactList["202"].Name);
			}
		}

		/// <summary>
		/// Builds a contact with a loopback endpoint and adds it to the static list under its
		/// extension.
		/// </summary>
		private static LorritorInstantMessagingContactRow Contact(string ext, string name, LorritorInstantMessagingContactState state)
		{
			LorritorInstantMessagingContactRow contact = new LorritorInstantMessagingContactRow();
			contact.ExtNumber = ext;
			contact.Name = name;
			contact.State = state;
			contact.IpEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 0);
			LorritorInstantMessaging.ContactList.Add(ext, contact);
			return contact;
		}

		/// <summary>An instant message as it comes from the phone system (its pairs, '|' apart).</summary>
		private static InstantMessageEventArg Arrives(string pairs)
		{
			VspMessage message = new VspMessage();
			// The pairs are wrapped in MSG_BEG|VSP| … |MSG_END|VSP| to form a whole passthrough
			// message, and InitializeMessage must accept it.
			message.ParseMessage(VspMsgType.Passthrough, "MSG_BEG|VSP|" + pairs + "|MSG_END|VSP|", '|');
			InstantMessageEventArg arg = new InstantMessageEventArg();
			Assert.True(arg.InitializeMessage(message));
			return arg;
		}

		private static string Value(string[] pairs, string name)
		{
			// The array alternates names and values, and the loop bound stops before a name that
			// has no value. A missing name gives null. For example, {"MSG_TYP","MSG","EXT","202"}
			// with "EXT" gives "202".
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				if (pairs[i] == name)
					return pairs[i + 1];
			}
			return null;
		}

		private static T Find<T>(Control root, string name) where T : Control
		{
			// Searches all descendants and takes the first match. A missing name throws on [0],
			// which fails the test.
			return (T)root.Controls.Find(name, true)[0];
		}

		private static ContactCtrl Tile(MainChatForm form, string ext)
		{
			// Returns the tiles in display order, or null when no tile has this extension.
			return Find<FlowLayoutPanel>(form, "contactsPanel").Controls.Cast<ContactCtrl>().FirstOrDefault(t => t.Contact.ExtNumber == ext);
		}

		private static string[] Names(MainChatForm form)
		{
			return Find<FlowLayoutPanel>(form, "contactsPanel").Controls.Cast<ContactCtrl>().Select(t => t.Contact.Name).ToArray();
		}

		/// <summary>Writes a value LoginFrm keeps in HKCU\LORRITOR\ASTRO (unless null) and returns what is there.</summary>
		private static object Kept(string name, object value)
		{
			// CreateSubKey opens the key, or creates it if it does not exist.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"LORRITOR\ASTRO"))
			{
				if (value != null)
					key.SetValue(name, value);
				return key.GetValue(name);
			}
		}

		/// <summary>
		/// A subclass is needed only to reach the protected OnKeyPress.
		/// </summary>
		private class Digits : NumericTextBox
		{
			public bool Refuses(char c)
			{
				KeyPressEventArgs e = new KeyPressEventArgs(c);
				OnKeyPress(e);
				return e.Handled;
			}
		}

		/// <summary>
		/// The core service's side of ElroZoTapi: extension settings kept here, the extensions sent
		/// to UpdateExtensionSettings and the instant messages sent written down, the rest answered
		/// with defaults.
		/// </summary>
		private class FakeService : RealProxy
		{
			/// <summary>
			/// The transparent proxy: every ICoreTapiServer call made on it goes to Invoke.
			/// </summary>
			public readonly ICoreTapiServer Server;
			public readonly ExtensionSettings Settings = new ExtensionSettings();
			public readonly List<string> Updated = new List<string>();
			public readonly List<string[]> Messages = new List<string[]>();

			public FakeService() : base(typeof(ICoreTapiServer))
			{
				Server = (ICoreTapiServer)GetTransparentProxy();
			}

			public List<string[]> Sent(string type)
			{
				return Messages.Where(m => Value(m, "MSG_TYP") == type).ToList();
			}

			/// <summary>
			/// Picks its answer by method name. ReturnMessage gets args back, so changes to out or
			/// ref slots, such as args[1] of UpdateExtensionSettings, reach the caller.
			/// </summary>
			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object[] args = call.Args;
				object result = null;
				Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
				if (call.MethodName == "GetExtensionSettings")
				{
					result = Settings;
				}
				else if (call.MethodName == "UpdateExtensionSettings")
				{
					Updated.Add(((ExtensionSettings)args[0]).Extension);
					// The second argument comes back to the caller as an empty string.
					args[1] = "";
					result = true;
				}
				else if (call.MethodName == "SendTextMessageData")
				{
					Messages.Add((string[])args[0]);
				}
				else if (returnType.IsValueType && returnType != typeof(void))
				{
					result = Activator.CreateInstance(returnType);
				}
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
		}
	}

	[CollectionDefinition("PribeVel", DisableParallelization = true)]
	public class PribeVelCollection
	{
	}
}

/*
 * Drives the station programming views in one process by putting a new CoreTapiServer into
 * ElroZoTapi's private static connection through reflection and attaching a RealProxy-based
 * recorder as its server. Tests build the views directly, pass them data by invoking their private
 * handlers through reflection, and raise drag events through Control's protected methods. The
 * constructor sets up the connection and Dispose tears it down, so each test starts with a new
 * server and an empty call log. Helpers build key lists of blank keys, dynamic lists and a system
 * configuration, and find tree nodes by text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.VIP7.PribeLor;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// The station programming views (008) under the display the tests run in: the DSS key layout
	/// per phone type, the key tree FeatureKeysView builds from the extension's data, and dropping
	/// a key onto a button. The core service is a stand-in in this process: 003's CoreTapiServer
	/// with a fake attached that writes down what is asked of it; the answers are handed to the
	/// view's handlers as ElroZoTapi hands them over.
	/// </summary>
	[Collection("PribeLor")]
	public class PribeLorTests : IDisposable
	{
		/// <summary>
		/// Reflection handle to ElroZoTapi's private static coreTapiServer field. It is static, so
		/// SetValue with a null target changes the connection for every view in the process; that
		/// shared state is why the collection turns off parallel runs.
		/// </summary>
		private static readonly FieldInfo Connection = typeof(ElroZoTapi).GetField("coreTapiServer", BindingFlags.NonPublic | BindingFlags.Static);
		/// <summary>
		/// xUnit creates a new class instance for each test, so each test gets its own recorder
		/// with empty Calls, Lists and Colours.
		/// </summary>
		private readonly FakeService service = new FakeService();

		public PribeLorTests()
		{
			// A new server for each test, so nothing from an earlier test's connection carries
			// over. The recorder is attached after the field is set.
			Connection.SetValue(null, new CoreTapiServer());
			CoreTapiServer.AttachServer(service.Server);
		}

		public void Dispose()
		{
			// Undoes the constructor in reverse order: detach the recorder, then clear the static
			// field so no later code sees this test's server.
			CoreTapiServer.DetachServer();
			Connection.SetValue(null, null);
		}

		/// <summary>
		/// Each row gives the phone type, the button count and the expected number of distinct
		/// columns and rows. For example, Phone48Keys gives 48 buttons in 3 columns of 16 (3 × 16 =
		/// 48), and Redbud gives one column of 16.
		/// </summary>
		[Theory]
		[InlineData(LorritorPhoneType.Phone12Keys, 12, 4, 3)]
		[InlineData(LorritorPhoneType.Phone24Keys, 30, 3, 10)]
		[InlineData(LorritorPhoneType.PhoneIP, 30, 3, 10)]
		[InlineData(LorritorPhoneType.Redbud, 16, 1, 16)]
		[InlineData(LorritorPhoneType.Phone48Keys, 48, 3, 16)]
		[InlineData(LorritorPhoneType.Phone36Keys, 36, 2, 18)]
		[InlineData(LorritorPhoneType.Redwood, 30, 3, 10)]
		public void PhoneKeysAreLaidOutByPhoneTypeInKeyOrder(LorritorPhoneType phoneType, int keys, int columns, int rows)
		{
			// No console keys are needed, because only the phone panel is shown.
			LorritorDSSConsoles consoles = Consoles(phoneType, keys, 0);
			using (DSSConsoleView view = ConsoleView(consoles, LorritorConsoleType.PhoneConsole))
			{
				List<DSSButtonCtrl> buttons = Buttons(view);
				Assert.Equal(keys, buttons.Count);
				// Columns are counted as distinct Left values and rows as distinct Top values, so
				// all buttons in one column must share exactly the same Left, and all buttons in
				// one row the same Top.
				Assert.Equal(columns, buttons.Select(b => b.Left).Distinct().Count());
				Assert.Equal(rows, buttons.Select(b => b.Top).Distinct().Count());
				for (int i = 0; i < keys; i++)
				{
					// Each button holds the key of the list itself, in list order.
					Assert.Same(consoles.PhoneButtons[i], buttons[i].LorritorDSSKey);
					// TabIndex must equal the list position, because Buttons sorts by TabIndex;
					// buttons[i] lines up with PhoneButtons[i] only if this holds.
					Assert.Equal(i, buttons[i].TabIndex);
					Assert.Equal(DSSButtonCtrl.GetDssKeySize(phoneType), buttons[i].Size);
				}
				// 511 × 417 is the size ConsoleView gives the view. Every button must fit inside
				// it and overlap no other button.
				AssertLaidOutInside(buttons, new Size(511, 417));
			}
		}

		[Fact]
		public void PhoneKeysOfTheFirstRowsAndColumnsFollowTheLayout()
		{
			// Phone48Keys: three groups of 16 side by side, the keys running down each group.
			using (DSSConsoleView view = ConsoleView(Consoles(LorritorPhoneType.Phone48Keys, 48, 0), LorritorConsoleType.PhoneConsole))
			{
				List<DSSButtonCtrl> buttons = Buttons(view);
				// Buttons 0 and 15 share a Left, so the first 16 keys fill one column top to
				// bottom. Key 16 starts the next column to the right, back at the top row.
				Assert.Equal(buttons[0].Left, buttons[15].Left);
				Assert.True(buttons[16].Left > buttons[15].Right);
				Assert.Equal(buttons[0].Top, buttons[16].Top);
			}
			// Phone36Keys: three groups of 6 rows of 2 stacked, the keys running along each row.
			using (DSSConsoleView view = ConsoleView(Consoles(LorritorPhoneType.Phone36Keys, 36, 0), LorritorConsoleType.PhoneConsole))
			{
				List<DSSButtonCtrl> buttons = Buttons(view);
				// Keys 0 and 1 share a row with 1 to the right. Key 12 starts below key 11 at the
				// left edge again, so each group holds 12 keys (6 rows of 2).
				Assert.Equal(buttons[0].Top, buttons[1].Top);
				Assert.True(buttons[1].Left > buttons[0].Left);
				Assert.True(buttons[12].Top > buttons[11].Bottom);
				Assert.Equal(buttons[0].Left, buttons[12].Left);
			}
			// A list shorter than the grid: the cells past its end get empty buttons.
			using (DSSConsoleView view = ConsoleView(Consoles(LorritorPhoneType.Phone24Keys, 20, 0), LorritorConsoleType.PhoneConsole))
			{
				List<DSSButtonCtrl> buttons = Buttons(view);
				// The grid size comes from the phone type, not the list length: 20 keys still give
				// 30 buttons, and buttons 20 to 29 hold keys whose CodeValue is empty.
				Assert.Equal(30, buttons.Count);
				Assert.Equal("", buttons[29].LorritorDSSKey.CodeValue);
			}
		}

		[Fact]
		public void ConsolesShowTheirTwoPanelsSideBySide()
		{
			// 12 phone keys, plus 30 keys in each of the four console lists.
			LorritorDSSConsoles consoles = Consoles(LorritorPhoneType.Phone12Keys, 12, 30);
			using (DSSConsoleView view = ConsoleView(consoles, LorritorConsoleType.DssConsole1))
			{
				List<DSSButtonCtrl> buttons = Buttons(view);
				// DssConsole1 shows Console1Buttons and then Console2Buttons, giving 30 + 30 = 60
				// buttons. Button 59 is the last of the second list, and button 30 starts the
				// second panel to the right of the first 30.
				Assert.Equal(60, buttons.Count);
				Assert.Same(consoles.Console1Buttons[0], buttons[0].LorritorDSSKey);
				Assert.Same(consoles.Console2Buttons[29], buttons[59].LorritorDSSKey);
				Assert.True(buttons[30].Left > buttons.Take(30).Max(b => b.Right));
				// Console buttons take the Phone24Keys size even though the consoles' phone type
				// is Phone12Keys.
				Assert.True(buttons.All(b => b.Size == DSSButtonCtrl.GetDssKeySize(LorritorPhoneType.Phone24Keys)));
				AssertLaidOutInside(buttons, new Size(511, 417));
			}
			// DssConsole2 shows the third and fourth lists the same way; button 30 is the first
			// key of Console4Buttons.
			using (DSSConsoleView view = ConsoleView(consoles, LorritorConsoleType.DssConsole2))
			{
				List<DSSButtonCtrl> buttons = Buttons(view);
				Assert.Same(consoles.Console3Buttons[0], buttons[0].LorritorDSSKey);
				Assert.Same(consoles.Console4Buttons[0], buttons[30].LorritorDSSKey);
			}
		}

		[Fact]
		public void FeatureKeysViewBuildsItsKeyTreeFromTheExtensionData()
		{
			using (FeatureKeysView view = new FeatureKeysView())
			{
				view.Startup();
				// Startup asks for the data the tree and the key colours are built from.
				Assert.Contains("RefreshSystemConfig", service.Calls);
				Assert.Contains("RefreshLorritorKeysConsole", service.Calls);
				Assert.Contains("RefreshLorritorFeatureKeysConsole", service.Calls);
				Assert.Contains("RefreshDssKeys", service.Calls);
				// Compared as a sequence, so the list types must be requested in exactly this
				// order, each once.
				Assert.Equal(new[] { DynamicListType.ExtensionList, DynamicListType.DepartmentList, DynamicListType.GuestInfoMBList,
					DynamicListType.QAMailboxList, DynamicListType.GroupMailBoxList, DynamicListType.CascadeMemberList, DynamicListType.SpeedDialList },
					service.Lists.ToArray());

				// A list that comes before the system configuration waits for it.
				ListArrives(view, DynamicListType.ExtensionList, new[] { "EXTENSION", "NAME", "PORT" }, new[] { "202", "Carl", "2" }, new[] { "201", "Alice", "1" }, new[] { "203", "bob", "3" });
				// At this point the Stations node exists but has no children; the extension rows
				// are not yet in the tree.
				TreeNode root = Assert.Single(view.ButtonProgrammingTreeView.Nodes.Cast<TreeNode>());
				Assert.Empty(Node(root, "Stations").Nodes);

				// Private handler invoked with a configuration whose VIP7_TYP is "SPVR"; the
				// assertions below rely on it.
				Call(view, "ElroZoTapi_SystemConfigUpdate", SystemConfigArrives("SPVR"));
				ListArrives(view, DynamicListType.DepartmentList, new[] { "DEPARTMENT", "NAME", "TYPE" }, new[] { "440", "Sales", "4" }, new[] { "441", "Front", "1" });
				ListArrives(view, DynamicListType.GroupMailBoxList, new[] { "MAILBOX", "NAME" }, new[] { "599", "Broadcast" }, new[] { "580", "Team" });
				ListArrives(view, DynamicListType.SpeedDialList, new[] { "LOCATION", "NAME", "NUMBER" }, new[] { "60", "Pizza", "5551234" });
				// A list that comes again replaces its keys.
				ListArrives(view, DynamicListType.ExtensionList, new[] { "EXTENSION", "NAME", "PORT" }, new[] { "202", "Carl", "2" }, new[] { "201", "Alice", "1" }, new[] { "203", "bob", "3" });

				// The extension list has now arrived twice, yet Stations below shows three names,
				// not six.
				root = Assert.Single(view.ButtonProgrammingTreeView.Nodes.Cast<TreeNode>());
				// Named from CoLineStart 1 to CoLineEnd 3, which SystemConfigArrives sets after
				// building the configuration.
				Assert.Equal(new[] { "COLine 1", "COLine 2", "COLine 3" }, Texts(Node(root, "CO Lines")));
				// Sorted by name ignoring case. The rows arrived as 202, 201, 203 (Carl, Alice,
				// bob); an ordinal sort would put "bob" last, and a sort by number would give
				// Alice, Carl, bob.
				Assert.Equal(new[] { "Alice", "bob", "Carl" }, Texts(Node(root, "Stations")));
				LorritorDSSKey alice = Key(Node(root, "Stations").Nodes[0]);
				Assert.Equal("201", alice.CodeValue);
				Assert.Equal(LorritorDssKeyType.Extension, alice.LorritorDssKeyType);
				// Departments keep row order: Sales (440) before Front (441), though Front sorts
				// first alphabetically.
				Assert.Equal(new[] { "Sales", "Front" }, Texts(Node(root, "Departments")));
				// The first group mailbox row is the broadcast mailbox, which has its own node.
				Assert.Equal(new[] { "Team" }, Texts(Node(root, "Group Mailboxes")));
				// "599" is also the BDMB_FLX value in the configuration message.
				Assert.Equal("599", Key(Node(root, "Broadcast Mailbox")).CodeValue);
				Assert.Equal("60", Key(Node(root, "System Speed Dials").Nodes[0]).CodeValue);
				// Sorted before the compare, so only the set of "VM " names is checked, not their
				// order.
				Assert.Equal(new[] { "VM Alice", "VM bob", "VM Carl" }, Texts(Node(Node(root, "Virtual Mailbox Programming"), "Virtual User Mailboxes")).OrderBy(t => t, StringComparer.OrdinalIgnoreCase));

				TreeNode features = Node(root, "Feature Key Programming");
				// A supervisor gets the agent wrap key for its own extension, and the log on/off
				// key of the ACD department only.
				Assert.Equal("201", Key(Node(features, "Agent Wrap")).CodeValue);
				TreeNode logOn = Assert.Single(Node(features, "ACD Agent Log On/Off").Nodes.Cast<TreeNode>());
				Assert.Equal(LorritorFeatureKeyType.AcdLogOnOff, Key(logOn).LorritorFeatureKeyType);
				// Only the department whose TYPE is "4" gets a log on/off key; 441 with TYPE "1"
				// gets none.
				Assert.Equal("440", Key(logOn).CodeValue);
				// Unlike Stations, this list keeps arrival order: Carl (202), Alice (201), bob
				// (203).
				Assert.Equal(new[] { "Carl", "Alice", "bob" }, Texts(Node(Node(features, "Call Forward Destination"), "User Extension")));
				// the ACD department's call forward key stays a call forward key
				Assert.Equal(LorritorFeatureKeyType.CallForward, Key(Node(Node(features, "Call Forward Destination"), "Department").Nodes[0]).LorritorFeatureKeyType);
				Assert.Equal(LorritorFeatureKeyType.DoorUnlock, Key(Node(features, "Door Unlock")).LorritorFeatureKeyType);

				// A standard extension gets neither.
				Call(view, "ElroZoTapi_SystemConfigUpdate", SystemConfigArrives("VIP"));
				features = Node(Assert.Single(view.ButtonProgrammingTreeView.Nodes.Cast<TreeNode>()), "Feature Key Programming");
				Assert.Null(features.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Agent Wrap"));
				Assert.Empty(Node(features, "ACD Agent Log On/Off").Nodes);

				// The key colours come from the feature keys console.
				LorritorFeatureKeysConsoleNotificationEventArg colours = new LorritorFeatureKeysConsoleNotificationEventArg();
				colours.LorritorFeatureKeysConsole = new LorritorFeatureKeysConsole();
				colours.LorritorFeatureKeysConsole.ButtonList.Add(new LorritorFeatureKeyColor { CodeValue = "201", TextColor = "Red" });
				Call(view, "LorritorFeatureKeysConsole_NotificationEvent", colours);
				// The view keeps the very console object it was handed, not a copy.
				Assert.Same(colours.LorritorFeatureKeysConsole, view.DssConsoleView.ExtensionData.LorritorFeatureKeysConsoles);
				// 201 has a "Red" entry in the colours, so it maps to Color.Red. 202 has no entry
				// and gets Color.Blue.
				Assert.Equal(Color.Red, view.DssConsoleView.GetDynamicButtonColor(LorritorDssKeyType.Extension, "201"));
				Assert.Equal(Color.Blue, view.DssConsoleView.GetDynamicButtonColor(LorritorDssKeyType.Extension, "202"));

				// The keys arrive: the view opens on the phone's keys and Apply commits keys and colours.
				Arrives(view, PribeLorNotificationType.PhoneDSS, Consoles(LorritorPhoneType.Phone24Keys, 30, 0));
				Assert.True(view.Enabled);
				Assert.Equal(30, Buttons(view.DssConsoleView).Count);
				Assert.Equal(LorritorPhoneType.Phone24Keys, view.ButtonProgrammingTreeView.LorritorPhoneType);
				Call(view, "applyButton_Click", view, EventArgs.Empty);
				Assert.Contains("UpdateStationProgrammingData", service.Calls);
				// Apply also sends the colours console through UpdateLorritorFeatureKeysConsole,
				// which the recorder keeps in Colours.
				Assert.Equal("Red", ((LorritorFeatureKeyColor)Assert.Single(service.Colours.ButtonList)).TextColor);

				// Shutdown runs inside the using block, before Dispose.
				view.Shutdown();
			}
		}

		[Fact]
		public void AKeyDroppedFromTheTreeGoesOnTheButtonAndLeavesItsOldButton()
		{
			// Button 5 starts out holding bob (203), so the drop below shows the key moving rather
			// than being copied.
			LorritorDSSConsoles consoles = Consoles(LorritorPhoneType.Phone24Keys, 30, 0);
			((LorritorDSSKey)consoles.PhoneButtons[5]).CopyKeyValues(new LorritorDSSKey("bob", "203", LorritorDssKeyType.Extension, LorritorFeatureKeyType.None));
			using (Form form = new Form())
			using (DSSConsoleView view = ConsoleView(consoles, LorritorConsoleType.PhoneConsole))
			{
				// undo counts UpdateUndoButtonEventHandler calls and changed counts
				// UpdateButtonEventHandler calls.
				int undo = 0, changed = 0;
				view.UpdateUndoButtonEventHandler += delegate(LorritorDSSConsoles c) { undo++; };
				view.UpdateButtonEventHandler += delegate(LorritorDSSConsoles c) { changed++; };
				// The view goes on a shown form and messages are pumped before any drop, so the
				// screen points Drop takes from the buttons match the controls.
				Show(form, view);
				List<DSSButtonCtrl> buttons = Buttons(view);

				// Dropping bob onto button 2 moves the key: 2 now holds "203" and button 5, its
				// old place, gets an empty code. The change is reported exactly once.
				Drop(view, buttons[2], new LorritorDSSKey("bob", "203", LorritorDssKeyType.Extension, LorritorFeatureKeyType.None));
				Assert.Equal("bob", ((LorritorDSSKey)consoles.PhoneButtons[2]).Name);
				Assert.Equal("203", ((LorritorDSSKey)consoles.PhoneButtons[2]).CodeValue);
				Assert.Equal("", ((LorritorDSSKey)consoles.PhoneButtons[5]).CodeValue);
				Assert.True(undo > 0);
				Assert.Equal(1, changed);

				// A drop beside the buttons changes nothing.
				Drop(view, null, new LorritorDSSKey("Carl", "202", LorritorDssKeyType.Extension, LorritorFeatureKeyType.None));
				// "202" lands nowhere, and changed stays at 1.
				Assert.DoesNotContain(consoles.PhoneButtons.Cast<LorritorDSSKey>(), k => k.CodeValue == "202");
				Assert.Equal(1, changed);
			}
		}

		[Fact]
		public void AButtonDroppedOnAnotherSwapsTheirKeys()
		{
			LorritorDSSConsoles consoles = Consoles(LorritorPhoneType.Phone12Keys, 12, 0);
			((LorritorDSSKey)consoles.PhoneButtons[0]).CopyKeyValues(new LorritorDSSKey("Alice", "201", LorritorDssKeyType.Extension, LorritorFeatureKeyType.None));
			((LorritorDSSKey)consoles.PhoneButtons[3]).CopyKeyValues(new LorritorDSSKey("Headset", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.Headset));
			using (Form form = new Form())
			using (DSSConsoleView view = ConsoleView(consoles, LorritorConsoleType.PhoneConsole))
			{
				Show(form, view);
				List<DSSButtonCtrl> buttons = Buttons(view);
				// The data is the source button control itself, so the view must tell a button
				// drag apart from a key from the tree.
				Drop(view, buttons[3], buttons[0]);
				Assert.Equal("Headset", ((LorritorDSSKey)consoles.PhoneButtons[0]).Name);
				Assert.Equal("Alice", ((LorritorDSSKey)consoles.PhoneButtons[3]).Name);
				// The button control shows the swapped key as well, not only the list entry.
				Assert.Equal("201", buttons[3].LorritorDSSKey.CodeValue);
			}
		}

		[Fact]
		public void ADoorUnlockKeyGoesOnAButtonOnlyWhenConfirmed()
		{
			LorritorDSSConsoles consoles = Consoles(LorritorPhoneType.Phone12Keys, 12, 0);
			LorritorDSSKey doorUnlock = new LorritorDSSKey("Door Unlock", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.DoorUnlock);
			using (Form form = new Form())
			using (DSSConsoleView view = ConsoleView(consoles, LorritorConsoleType.PhoneConsole))
			{
				Show(form, view);
				List<DSSButtonCtrl> buttons = Buttons(view);
				// The answer is set up before the drop, so the timer can press "No" once the
				// confirmation form opens.
				Answer("No");
				Drop(view, buttons[1], doorUnlock);
				// After "No", button 1 keeps a key of type Unknown.
				Assert.Equal(LorritorDssKeyType.Unknown, ((LorritorDSSKey)consoles.PhoneButtons[1]).LorritorDssKeyType);

				// Same drop again, this time answered "Yes", so the key is placed.
				Answer("Yes");
				Drop(view, buttons[1], doorUnlock);
				Assert.Equal(LorritorFeatureKeyType.DoorUnlock, ((LorritorDSSKey)consoles.PhoneButtons[1]).LorritorFeatureKeyType);
			}
		}

		[Fact]
		public void DraggingOverAButtonOfFeatureKeysViewOffersTheEffectTheDragAllows()
		{
			using (Form form = new Form())
			using (FeatureKeysView view = new FeatureKeysView())
			{
				// The console view is set up by hand, without Startup or any incoming data, in the
				// order ConsoleView uses: data and types first, then CreateButtons.
				view.DssConsoleView.ExtensionData = Extension();
				view.DssConsoleView.LorritorDSSConsoles = Consoles(LorritorPhoneType.Phone24Keys, 30, 0);
				view.DssConsoleView.ConsoleType = LorritorConsoleType.PhoneConsole;
				view.DssConsoleView.PhoneType = LorritorPhoneType.Phone24Keys;
				view.DssConsoleView.CreateButtons();
				view.DssConsoleView.Visible = true;
				form.ClientSize = view.Size;
				Show(form, view);

				DSSButtonCtrl button = Buttons(view.DssConsoleView)[4];
				Point over = button.PointToScreen(new Point(button.Width / 2, button.Height / 2));
				// The tree and the buttons start their drags allowing Copy only.
				DragEventArgs drag = new DragEventArgs(new DataObject(new LorritorDSSKey()), 0, over.X, over.Y, DragDropEffects.Copy, DragDropEffects.None);
				Raise(view.DssConsoleView, "OnDragEnter", drag);
				Raise(view.DssConsoleView, "OnDragOver", drag);
				// The effect must share a flag with the allowed effects; a Move-only effect would
				// fail here.
				Assert.NotEqual(DragDropEffects.None, drag.Effect & drag.AllowedEffect);
			}
		}

		[Fact]
		public void WithoutComctl32ADragStillStarts()
		{
			// Runs only on Unix; on other platforms the test checks nothing. A zero image list
			// handle must still return true so a drag can begin.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				Assert.True(DragHelper.ImageList_BeginDrag(IntPtr.Zero, 0, 0, 0));
				DragHelper.ImageList_EndDrag();
			}
		}

		[Fact]
		public void QuietTimesAreStoredAsThePhoneSystemReadsThem()
		{
			// The times go to the phone system as "hh:mm tt" text, whatever the culture.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// German culture, so text such as "09:30 PM" must pass through the view unchanged, not
			// be rewritten in local time format.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				using (QuietTimeScheduleView view = new QuietTimeScheduleView())
				{
					PresenceManagement presence = new PresenceManagement();
					for (int day = 0; day < 7; day++)
					{
						// Every day is set to "Normal" first; day 0 is then given real times.
						presence.StartQuiet[day] = "Normal";
						presence.EndQuiet[day] = "Normal";
					}
					presence.StartQuiet[0] = "09:30 PM";
					presence.EndQuiet[0] = "11:00 PM";
					// The assertions after Apply read this returned object, the one the view
					// keeps.
					presence = (PresenceManagement)Arrives(view, PribeLorNotificationType.PresenceManagement, presence);
					Call(view, "applyButton_Click", view, EventArgs.Empty);
					Assert.Equal("09:30 PM", presence.StartQuiet[0]);
					Assert.Equal("11:00 PM", presence.EndQuiet[0]);
					Assert.Contains("UpdateStationProgrammingData", service.Calls);
				}
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void StationOptionsApplyCommitsTheMessageNotificationAlone()
		{
			// Only the message notification has arrived, no general station settings.
			using (StationOptionsView view = new StationOptionsView())
			{
				// Apply is pressed with no general station settings ever delivered.
				Arrives(view, PribeLorNotificationType.MessageNotification, new MessageNotification());
				Assert.True(view.Enabled);
				Call(view, "applyButton_Click", view, EventArgs.Empty);
				Assert.Contains("UpdateStationProgrammingData", service.Calls);
			}
		}

		[Fact]
		public void PresenceViewsWaitForThePresenceData()
		{
			using (CellularManagementView cellular = new CellularManagementView())
			using (EntryExitSettingsView entryExit = new EntryExitSettingsView())
			{
				// Audibles or greetings alone leave the views disabled.
				Arrives(cellular, PribeLorNotificationType.StationAudibles, new StationAudibles());
				Arrives(entryExit, PribeLorNotificationType.ManageGreeting, new ManageGreetings());
				Assert.False(cellular.Enabled);
				Assert.False(entryExit.Enabled);

				// Each view enables only once PresenceManagement arrives.
				Arrives(cellular, PribeLorNotificationType.PresenceManagement, new PresenceManagement());
				Arrives(entryExit, PribeLorNotificationType.PresenceManagement, new PresenceManagement());
				Assert.True(cellular.Enabled);
				Assert.True(entryExit.Enabled);
			}
		}

		/// <summary>
		/// Fills PhoneButtons with phoneKeys blank keys, and each of the four console lists with
		/// consoleKeys blank keys.
		/// </summary>
		private static LorritorDSSConsoles Consoles(LorritorPhoneType phoneType, int phoneKeys, int consoleKeys)
		{
			LorritorDSSConsoles consoles = new LorritorDSSConsoles();
			consoles.PhoneType = phoneType;
			for (int i = 0; i < phoneKeys; i++)
			{
				consoles.PhoneButtons.Add(new LorritorDSSKey());
			}
			foreach (ArrayList list in new[] { consoles.Console1Buttons, consoles.Console2Buttons, consoles.Console3Buttons, consoles.Console4Buttons })
			{
				for (int i = 0; i < consoleKeys; i++)
				{
					list.Add(new LorritorDSSKey());
				}
			}
			return consoles;
		}

		/// <summary>
		/// Extension data with an empty feature keys console, so colour lookups have a console to
		/// read.
		/// </summary>
		private static ExtensionData Extension()
		{
			ExtensionData extensionData = new ExtensionData();
			extensionData.LorritorFeatureKeysConsoles = new LorritorFeatureKeysConsole();
			return extensionData;
		}

		/// <summary>
		/// All properties are set before CreateButtons, since the buttons are built from them.
		/// </summary>
		private static DSSConsoleView ConsoleView(LorritorDSSConsoles consoles, LorritorConsoleType consoleType)
		{
			DSSConsoleView view = new DSSConsoleView();
			// The size FeatureKeysView gives it.
			view.Size = new Size(511, 417);
			view.ExtensionData = Extension();
			view.LorritorDSSConsoles = consoles;
			view.ConsoleType = consoleType;
			view.PhoneType = consoles.PhoneType;
			view.CreateButtons();
			return view;
		}

		private static List<DSSButtonCtrl> Buttons(DSSConsoleView view)
		{
			// Expects the buttons to sit in the view's first child control. They are sorted by
			// TabIndex so list index matches key order.
			return view.Controls[0].Controls.OfType<DSSButtonCtrl>().OrderBy(b => b.TabIndex).ToList();
		}

		private static void AssertLaidOutInside(List<DSSButtonCtrl> buttons, Size area)
		{
			foreach (DSSButtonCtrl button in buttons)
			{
				// The button's bounds are the failure message, so a failure names the button that
				// broke the layout.
				Assert.True(button.Right <= area.Width && button.Bottom <= area.Height, button.Bounds.ToString());
				// Checks each button against every other, so any overlap fails.
				Assert.DoesNotContain(buttons, other => other != button && other.Bounds.IntersectsWith(button.Bounds));
			}
		}

		private static void Show(Form form, Control view)
		{
			form.Controls.Add(view);
			form.Show();
			// Pumps pending messages so the form and its children are created and laid out.
			Application.DoEvents();
		}

		/// <summary>
		/// Drops the data on the button (null: beside the buttons) as the drag and drop machinery does.
		/// </summary>
		private static void Drop(DSSConsoleView view, DSSButtonCtrl button, object data)
		{
			// With no button, the drop lands two pixels inside the view's bottom-right corner.
			Point at = button != null ? button.PointToScreen(new Point(button.Width / 2, button.Height / 2)) : view.PointToScreen(new Point(view.Width - 2, view.Height - 2));
			// Both the allowed effect and the effect are Copy, as in a completed drag.
			Raise(view, "OnDragDrop", new DragEventArgs(new DataObject(data), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));
			Application.DoEvents();
		}

		private static void Raise(Control control, string method, DragEventArgs e)
		{
			// The protected methods are looked up on Control, and Invoke on a virtual method runs
			// the view's override.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// Presses the button of the next door unlock confirmation as it shows.
		/// </summary>
		private static void Answer(string buttonText)
		{
			// A Windows Forms timer ticks on the UI thread whenever messages are pumped, every 100
			// ms here.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate(object sender, EventArgs e)
			{
				// OpenForms is copied first, because clicking the button can close a form and
				// change the collection while it is being looped over.
				foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
				{
					if (open is DoorUnlockConfirmationDlg)
					{
						// Stopped before the click, so this timer answers only one dialog.
						timer.Stop();
						// Single throws unless exactly one button has this text.
						open.Controls.OfType<Button>().Single(b => b.Text == buttonText).PerformClick();
					}
				}
			};
			timer.Start();
		}

		private static object Call(object target, string method, params object[] args)
		{
			// Finds a non-public instance method on the target's runtime type. If none is found
			// GetMethod returns null and the call throws; exceptions from the handler come back
			// wrapped in TargetInvocationException.
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
		}

		/// <summary>
		/// Hands the data to the view as ElroZoTapi does, and returns the copy the view keeps.
		/// </summary>
		private static StationProgrammingBase Arrives(Control view, PribeLorNotificationType type, StationProgrammingBase data)
		{
			StationProgrammingEventArgs arg = new StationProgrammingEventArgs();
			arg.InitializeMessage(type, data);
			Call(view, "ElroZoTapi_StationProgrammingEvent", arg);
			// Read from the event argument after the handler has run.
			return arg.StationProgrammingBase;
		}

		/// <summary>
		/// Each row maps column names to values by position, so every row needs at least as many
		/// values as there are columns. Rows are keyed by their first value, so a repeated first
		/// value replaces the earlier row.
		/// </summary>
		private static void ListArrives(FeatureKeysView view, DynamicListType type, string[] columns, params string[][] rows)
		{
			DynamicList list = new DynamicList();
			list.DynamicListType = type;
			foreach (string[] values in rows)
			{
				DynamicListRow row = new DynamicListRow();
				for (int i = 0; i < columns.Length; i++)
				{
					row.DynamicListRowDataDictionary[columns[i]] = values[i];
				}
				list.DynamicListDataDictionary[values[0]] = row;
			}
			DynamicListEventArg arg = new DynamicListEventArg();
			arg.DynamicList = list;
			Call(view, "DynamicList_DynamicListUpdate", arg);
		}

		/// <summary>
		/// The system configuration of extension 201 on a 100 system, with CO lines 1 to 3.
		/// </summary>
		private static SystemConfigEventArg SystemConfigArrives(string vipType)
		{
			// A passthrough start response with system type, extension 201, phone type and
			// VIP7_TYP. The values are read when the SystemConfig is built from this message.
			VspMessage message = new VspMessage(VspMsgType.Passthrough);
			message.AddMessagePair("MSG_TYP", ((int)PassthroughMessageType.VspStartResponse).ToString());
			message.AddMessagePair("SYS_TYP", "LORRITOR-100");
			message.AddMessagePair("EXT", "201");
			message.AddMessagePair("PHN_TYP", "24");
			message.AddMessagePair("VIP7_TYP", vipType);
			message.AddMessagePair("FEAT", "TFFFF");
			message.AddMessagePair("BDMB_FLX", "599");
			SystemConfigEventArg arg = new SystemConfigEventArg();
			arg.SystemConfig = new SystemConfig(message);
			// The CO line range is set on the numbering plan after construction, so it does not
			// depend on the message.
			arg.SystemConfig.NumberingPlan.CoLineStart = 1;
			arg.SystemConfig.NumberingPlan.CoLineEnd = 3;
			return arg;
		}

		private static TreeNode Node(TreeNode parent, string text)
		{
			// Single throws when no child, or more than one child, has this text, so each lookup
			// also checks that the text appears exactly once.
			return parent.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
		}

		private static string[] Texts(TreeNode parent)
		{
			return parent.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		private static LorritorDSSKey Key(TreeNode node)
		{
			// Each tree node is expected to carry its key in Tag; a different tag makes the cast
			// throw.
			return (LorritorDSSKey)node.Tag;
		}

		/// <summary>
		/// The core service: writes down the calls, the dynamic lists asked for and the key colours
		/// sent.
		/// </summary>
		private class FakeService : RealProxy
		{
			/// <summary>
			/// Transparent proxy for ICoreTapiServer; each call made on it goes through Invoke
			/// below.
			/// </summary>
			public readonly ICoreTapiServer Server;
			public readonly List<string> Calls = new List<string>();
			public readonly List<DynamicListType> Lists = new List<DynamicListType>();
			public LorritorFeatureKeysConsole Colours = null;

			public FakeService() : base(typeof(ICoreTapiServer))
			{
				Server = (ICoreTapiServer)GetTransparentProxy();
			}

			public override IMessage Invoke(IMessage msg)
			{
				// Every call's method name is added in order, repeats included, before any special
				// handling.
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object[] args = call.Args;
				object result = null;
				Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
				Calls.Add(call.MethodName);
				if (call.MethodName == "RefreshDynamicList")
				{
					// The first argument of RefreshDynamicList is the list type, added to Lists in
					// request order.
					Lists.Add((DynamicListType)args[0]);
				}
				else if (call.MethodName == "UpdateLorritorFeatureKeysConsole")
				{
					// Only the last console sent is kept.
					Colours = (LorritorFeatureKeysConsole)args[0];
				}
				else if (returnType.IsValueType && returnType != typeof(void))
				{
					result = Activator.CreateInstance(returnType);
				}
				// The original arguments go back as the out arguments, so by-ref parameters come
				// back unchanged.
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
		}
	}

	/// <summary>
	/// Tests in this collection never run in parallel with each other or with other collections,
	/// since they share ElroZoTapi's static connection and the open forms.
	/// </summary>
	[CollectionDefinition("PribeLor", DisableParallelization = true)]
	public class PribeLorCollection
	{
	}
}

// Station programming on the phone-system stand-in (see PhoneSystemStandIn.cs), from the settings it
// keeps per extension (PhoneSystemData.StationProgramming.cs):
//   UserProgrammingRequest (106) FUNC n   answered with UserProgrammingResponse (108) FUNC n in the
//       layout 004's ProcessUserProgramming reads, DATA starting with "~": 1 greetings, 3 general
//       settings, 4 audibles, 5 password and level, 6 message notification (with the e-mail pairs),
//       7 presence (TAG_IN, TAG_OUT, START, END, the cell pairs), 73 find-me/follow-me (ENTRY1-5);
//       2 the phone's keys in parts of 10 (SEQUENCE, STATUS 1, 2 ... 4, FIRST_BTN), DSS1-DSS4 a
//       console panel's keys in two parts (MSGNUM 1 keys 1-16, MSGNUM 2 the rest), each key
//       "code~name~". FUNC ALL: all of them (the consoles the system's FEAT says it has).
//   SendUserProgrammingRequest (107) FUNC n   a save, in the layout 004's UpdateStationProgrammingData
//       writes: kept, then answered with UserProgramSuccess (112) FUNC n (after a key save's last
//       part); a new voice-mail password (FUNC 5) is the extension's password from then on.
//   PersonalGreetingRecord (235) PG_NUM, ACTION 1 play, 2 record, 3 delete: the station goes off hook
//       to play or record; the greeting is recorded once it goes on hook again (Release), a played
//       one ends by itself after GreetingSeconds; the greetings (FUNC 1) are sent after each change.
//   PlayTone (117) DATA "tone~volume~" (the audibles' Test) and BlueToothPairing (118) DATA "1~" pair,
//       "2~" unpair a cell phone.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemStandIn
	{
		// keys per part of a phone-key reply, and the keys of a console panel's first part
		private const int PHONE_KEYS_PER_PART = 10;
		private const int CONSOLE_FIRST_PART_KEYS = 16;

		private Dictionary<string, Timer> greetingTimers = new Dictionary<string, Timer>();

		/// <summary>Every station-programming request handled, as "FUNC n", "SAVE n", "Play n", "Record n", "Delete n", "PlayTone data" or "BlueToothPairing data" (for tests).</summary>
		public List<string> StationProgrammingReceived = new List<string>();

		private void AddStationProgrammingHandlers()
		{
			passthroughHandlers[PassthroughMessageType.UserProgrammingRequest] = HandleProgrammingRequest;
			passthroughHandlers[PassthroughMessageType.SendUserProgrammingRequest] = HandleProgrammingSave;
			passthroughHandlers[PassthroughMessageType.PersonalGreetingRecord] = HandlePersonalGreeting;
			passthroughHandlers[PassthroughMessageType.PlayTone] = HandlePlayTone;
			passthroughHandlers[PassthroughMessageType.BlueToothPairing] = HandleBluetoothPairing;

			// a greeting being played or recorded ends when the station goes on hook (Release)
			foreach (PassthroughMessageType type in new PassthroughMessageType[] { PassthroughMessageType.KeyPress, PassthroughMessageType.Release })
			{
				Handler before;
				passthroughHandlers.TryGetValue(type, out before);
				if (before != null)
				{
					passthroughHandlers[type] = delegate(Request request)
					{
						before(request);
						EndGreeting(request);
					};
				}
			}
		}

		/// <summary>Console line "programming &lt;extension&gt;": the user programming kept for it, as FUNC ALL answers; false for any other line.</summary>
		public bool ProgrammingCommand(string[] words)
		{
			if (words[0] != "programming" || words.Length != 2)
			{
				return false;
			}
			lock (data)
			{
				Request request = new Request();
				request.Extension = data.FindExtension(words[1]);
				if (request.Extension == null)
				{
					Output("no such extension");
					return true;
				}
				foreach (string function in new string[] { "1", "2", "DSS1", "DSS2", "DSS3", "DSS4", "3", "4", "5", "6", "7", "73" })
				{
					foreach (VspMessage reply in GetProgramming(request.Extension, request, function))
					{
						Output(reply.ToString());
					}
				}
			}
			return true;
		}

		#region Requests

		private void HandleProgrammingRequest(Request request)
		{
			string function = request.Message.GetMessageValue("FUNC");
			List<VspMessage> replies = new List<VspMessage>();
			lock (data)
			{
				StationProgrammingReceived.Add("FUNC " + function);
				StandInExtension e = request.Extension;
				if (function == "ALL")
				{
					List<string> functions = new List<string>(new string[] { "1", "2" });
					if (data.Features.Length > 1 && data.Features[1] == 'T')
					{
						functions.AddRange(new string[] { "DSS1", "DSS2" });
						if (data.Features.Length > 2 && data.Features[2] == 'T')
						{
							functions.AddRange(new string[] { "DSS3", "DSS4" });
						}
					}
					functions.AddRange(new string[] { "3", "4", "5", "6", "7", "73" });
					foreach (string each in functions)
					{
						replies.AddRange(GetProgramming(e, request, each));
					}
				}
				else
				{
					replies.AddRange(GetProgramming(e, request, function));
				}
			}
			if (replies.Count == 0)
			{
				Output("user programming FUNC " + function + " not kept, not answered");
			}
			foreach (VspMessage reply in replies)
			{
				Send(reply, request);
			}
		}

		private void HandleProgrammingSave(Request request)
		{
			VspMessage message = request.Message;
			string function = message.GetMessageValue("FUNC");
			string dataValue = message.GetMessageValue("DATA");
			string[] fields = dataValue.Split('~');
			bool done = true;
			lock (data)
			{
				StationProgrammingReceived.Add("SAVE " + function);
				StandInExtension e = request.Extension;
				switch (function)
				{
					case "1":
						// default~True|False x 3
						if (fields.Length >= 4)
						{
							int.TryParse(fields[0], out e.DefaultGreeting);
							e.Greeting1 = fields[1] == "True";
							e.Greeting2 = fields[2] == "True";
							e.Greeting3 = fields[3] == "True";
						}
						break;
					case "3":
						// call waiting, background announce, reminder hours, outside dial tone (1/0),
						// hands free, message monitor
						if (fields.Length >= 6)
						{
							e.CallWaiting = fields[0] == "T";
							e.BackgroundAnnounce = fields[1] == "T";
							int.TryParse(fields[2], out e.GreetingReminder);
							e.OutsideDialTone = fields[3] == "1";
							e.HandsFreeAnswer = fields[4] == "T";
							e.MessageMonitor = fields[5] == "T";
						}
						break;
					case "4":
						if (fields.Length >= 3)
						{
							int.TryParse(fields[0], out e.RingTone);
							int.TryParse(fields[1], out e.RingVolume);
							e.MessageRing = fields[2] == "T";
						}
						break;
					case "5":
						// the password encoded, the security level
						if (fields.Length >= 2)
						{
							e.Password = ExtensionSettings.DecodePassword(fields[0]);
							int.TryParse(fields[1], out e.PasswordSecurityLevel);
						}
						break;
					case "6":
						// option~urgent (0 urgent only)~phone~pager~T|F~twinning number~
						if (fields.Length >= 6)
						{
							int.TryParse(fields[0], out e.DeliveryOption);
							e.UrgentOnly = fields[1] == "0";
							e.NotificationPhone = fields[2];
							e.NotificationPager = fields[3];
							e.Twinning = fields[4] == "T";
							e.TwinningNumber = fields[5];
						}
						e.EmailProfile = message.GetMessageValue("UNIFIED_MSG_PROFILE").Replace("~", "");
						e.MainEmail = message.GetMessageValue("MAIN_EMAIL").Replace("~", "");
						e.MainEmailAttachment = message.GetMessageValue("MAIN_EMAIL_ATT") == "~T~";
						e.AlternateEmail = message.GetMessageValue("ALT_EMAIL").Replace("~", "");
						e.AlternateEmailAttachment = message.GetMessageValue("ALT_EMAIL_ATT") == "~T~";
						break;
					case "7":
						// ~greeting~F~~notification~ in, ~greeting~T|F~phone~notification~ out
						string[] tagIn = message.GetMessageValue("TAG_IN").Split('~');
						string[] tagOut = message.GetMessageValue("TAG_OUT").Split('~');
						if (tagIn.Length >= 5)
						{
							int.TryParse(tagIn[1], out e.TagInGreeting);
							int.TryParse(tagIn[4], out e.TagInNotification);
						}
						if (tagOut.Length >= 5)
						{
							int.TryParse(tagOut[1], out e.TagOutGreeting);
							e.TagOutCallForward = tagOut[2] == "T";
							e.CallForwardPhone = tagOut[3];
							int.TryParse(tagOut[4], out e.TagOutNotification);
						}
						e.QuietStart = message.GetMessageValue("START");
						e.QuietEnd = message.GetMessageValue("END");
						e.CellPin = message.GetMessageValue("CELL_PIN").Replace("~", "");
						e.CellVoiceMailForward = message.GetMessageValue("CELL_VM_FORWARD") == "~T~";
						e.SharedCellLine = message.GetMessageValue("SHARED_CELL_LINE") == "~T~";
						e.AutoConnect = message.GetMessageValue("AUTO_CONNECT") == "~T~";
						e.DtmfPlayback = message.GetMessageValue("DTMF_PLAYBACK") == "~T~";
						int.TryParse(message.GetMessageValue("RING_TONE").Replace("~", ""), out e.CellRingTone);
						break;
					case "73":
						FindMeEntries(e).Clear();
						for (int i = 1; i <= 5; i++)
						{
							e.FindMeEntries.Add(FindMeEntry(message.GetMessageValue("ENTRY" + i)));
						}
						break;
					case "2":
						// a row of keys from FIRST_BTN on; the part with STATUS 4 is the last
						int first;
						if (!int.TryParse(message.GetMessageValue("FIRST_BTN"), out first) || first < 1)
						{
							first = 1;
						}
						List<StandInKey> row = ParseKeys(dataValue);
						List<StandInKey> keys = Keys(e, function);
						for (int i = 0; i < row.Count; i++)
						{
							int index = first - 1 + i;
							while (keys.Count <= index)
							{
								keys.Add(new StandInKey());
							}
							keys[index] = row[i];
						}
						done = message.GetMessageValue("STATUS") == "4";
						if (done)
						{
							keys.RemoveRange(first - 1 + row.Count, keys.Count - (first - 1 + row.Count));
						}
						break;
					case "DSS1":
					case "DSS2":
					case "DSS3":
					case "DSS4":
						// MSGNUM 1 the panel's first keys, MSGNUM 2 the rest
						List<StandInKey> panel = Keys(e, function);
						if (message.GetMessageValue("MSGNUM") == "1")
						{
							panel.Clear();
						}
						panel.AddRange(ParseKeys(dataValue));
						done = message.GetMessageValue("MSGNUM") == "2";
						break;
					default:
						Output("user programming save FUNC " + function + " not kept");
						return;
				}
			}
			if (done)
			{
				VspMessage reply = NewPassthroughReply(PassthroughMessageType.UserProgramSuccess, request);
				reply.AddMessagePair("FUNC", function);
				Send(reply, request);
			}
		}

		// PG_NUM 1-3, ACTION 1 play, 2 record, 3 delete.
		private void HandlePersonalGreeting(Request request)
		{
			int greeting;
			int.TryParse(request.Message.GetMessageValue("PG_NUM"), out greeting);
			string action = request.Message.GetMessageValue("ACTION");
			lock (data)
			{
				StandInExtension e = request.Extension;
				StationProgrammingReceived.Add((action == "1" ? "Play " : action == "2" ? "Record " : action == "3" ? "Delete " : "ACTION " + action + " ") + greeting);
				if (greeting < 1 || greeting > 3)
				{
					Output("no personal greeting " + greeting);
					return;
				}
				if (action == "1" && IsGreetingRecorded(e, greeting))
				{
					GoOffHook(e);
					e.PlayingGreeting = greeting;
					UpdateExtension(e);
					StartGreetingTimer(e, greeting);
				}
				else if (action == "2")
				{
					GoOffHook(e);
					e.RecordingGreeting = greeting;
					UpdateExtension(e);
				}
				else if (action == "3")
				{
					SetGreetingRecorded(e, greeting, false);
					Send(GetProgramming(e, request, "1")[0], request);
				}
			}
		}

		// DATA "tone~volume~": the station rings once with them.
		private void HandlePlayTone(Request request)
		{
			string tone = request.Message.GetMessageValue("DATA");
			lock (data)
			{
				StationProgrammingReceived.Add("PlayTone " + tone);
			}
			string[] fields = tone.Split('~');
			Output("extension " + request.Extension.Number + " rings with tone " + fields[0] + (fields.Length > 1 ? " at volume " + fields[1] : ""));
		}

		// DATA "1~" pairs the station's cell phone, "2~" unpairs it.
		private void HandleBluetoothPairing(Request request)
		{
			string pairing = request.Message.GetMessageValue("DATA");
			lock (data)
			{
				StandInExtension e = request.Extension;
				StationProgrammingReceived.Add("BlueToothPairing " + pairing);
				if (pairing.StartsWith("1"))
				{
					e.CellName = "Cell " + e.Number;
					e.CellAddress = string.Format("00:50:56:00:{0:X2}:{1:X2}", e.Port / 256, e.Port % 256);
				}
				else
				{
					e.CellName = "";
					e.CellAddress = "00:00:00:00:00:00";
				}
			}
		}

		#endregion

		#region Greetings

		private static bool IsGreetingRecorded(StandInExtension e, int greeting)
		{
			return greeting == 1 ? e.Greeting1 : greeting == 2 ? e.Greeting2 : e.Greeting3;
		}

		private static void SetGreetingRecorded(StandInExtension e, int greeting, bool recorded)
		{
			if (greeting == 1)
			{
				e.Greeting1 = recorded;
			}
			else if (greeting == 2)
			{
				e.Greeting2 = recorded;
			}
			else
			{
				e.Greeting3 = recorded;
			}
		}

		// After a key press or release: a station back on hook has ended its greeting.
		private void EndGreeting(Request request)
		{
			lock (data)
			{
				StandInExtension e = request.Extension;
				if (e.Mode != OffHookMode.OnHook)
				{
					return;
				}
				e.PlayingGreeting = 0;
				if (e.RecordingGreeting > 0)
				{
					SetGreetingRecorded(e, e.RecordingGreeting, true);
					e.RecordingGreeting = 0;
					Send(GetProgramming(e, request, "1")[0], request);
				}
			}
		}

		private void StartGreetingTimer(StandInExtension e, int greeting)
		{
			Timer timer;
			if (greetingTimers.TryGetValue(e.Number, out timer))
			{
				timer.Dispose();
			}
			greetingTimers[e.Number] = new Timer(delegate(object state)
			{
				lock (data)
				{
					if (e.PlayingGreeting == greeting && e.Mode != OffHookMode.OnHook)
					{
						e.PlayingGreeting = 0;
						GoOnHook(e);
						UpdateExtension(e);
					}
				}
			}, null, data.GreetingSeconds * 1000, Timeout.Infinite);
		}

		#endregion

		#region Replies

		/// <summary>The replies to one FUNC of an extension (a key list in its parts); none for a FUNC not kept.</summary>
		private List<VspMessage> GetProgramming(StandInExtension e, Request request, string function)
		{
			List<VspMessage> replies = new List<VspMessage>();
			switch (function)
			{
				case "1":
					replies.Add(NewProgrammingReply(request, function, "DATA",
						"~" + e.DefaultGreeting + "~" + Flag(e.Greeting1, "1", "0") + "~" + Flag(e.Greeting2, "1", "0") + "~" + Flag(e.Greeting3, "1", "0")));
					break;
				case "3":
					replies.Add(NewProgrammingReply(request, function, "DATA",
						"~" + Flag(e.CallWaiting) + "~" + Flag(e.BackgroundAnnounce) + "~" + e.GreetingReminder + "~" + Flag(e.Headset)
						+ "~" + Flag(e.OutsideDialTone, "1", "0") + "~" + Flag(e.HandsFreeAnswer) + "~" + Flag(e.MessageMonitor) + "~"));
					break;
				case "4":
					replies.Add(NewProgrammingReply(request, function, "DATA", "~" + e.RingTone + "~" + e.RingVolume + "~" + Flag(e.MessageRing) + "~"));
					break;
				case "5":
					replies.Add(NewProgrammingReply(request, function, "DATA", "~" + ExtensionSettings.EncodePassword(e.Password) + "~" + e.PasswordSecurityLevel + "~"));
					break;
				case "6":
					replies.Add(NewProgrammingReply(request, function,
						"DATA", "~" + e.DeliveryOption + "~" + Flag(e.UrgentOnly, "0", "1") + "~" + e.NotificationPhone + "~" + e.NotificationPager
							+ "~" + Flag(e.Twinning) + "~" + e.TwinningNumber + "~",
						"UNIFIED_MSG_PROFILE", "~" + e.EmailProfile + "~",
						"MAIN_EMAIL", "~" + e.MainEmail + "~",
						"MAIN_EMAIL_ATT", "~" + Flag(e.MainEmailAttachment) + "~",
						"ALT_EMAIL", "~" + e.AlternateEmail + "~",
						"ALT_EMAIL_ATT", "~" + Flag(e.AlternateEmailAttachment) + "~"));
					break;
				case "7":
					replies.Add(NewProgrammingReply(request, function,
						"TAG_IN", "~" + e.TagInGreeting + "~F~~" + e.TagInNotification + "~",
						"TAG_OUT", "~" + e.TagOutGreeting + "~" + Flag(e.TagOutCallForward) + "~" + e.CallForwardPhone + "~" + e.TagOutNotification + "~",
						"START", e.QuietStart,
						"END", e.QuietEnd,
						"NAME", "~" + e.Name + "~",
						"BLUETOOTH_EXT", "~" + e.Number + "~",
						"CELL_NAME", "~" + e.CellName + "~",
						"CELL_ADDR", "~" + e.CellAddress + "~",
						"CELL_PIN", "~" + e.CellPin + "~",
						"CELL_VM_FORWARD", "~" + Flag(e.CellVoiceMailForward) + "~",
						"SHARED_CELL_LINE", "~" + Flag(e.SharedCellLine) + "~",
						"AUTO_CONNECT", "~" + Flag(e.AutoConnect) + "~",
						"DTMF_PLAYBACK", "~" + Flag(e.DtmfPlayback) + "~",
						"RING_TONE", "~" + e.CellRingTone + "~"));
					break;
				case "73":
					List<string> entries = FindMeEntries(e);
					replies.Add(NewProgrammingReply(request, function, "ENTRY1", entries[0], "ENTRY2", entries[1], "ENTRY3", entries[2], "ENTRY4", entries[3], "ENTRY5", entries[4]));
					break;
				case "2":
					List<StandInKey> keys = Keys(e, function);
					int parts = Math.Max(1, (keys.Count + PHONE_KEYS_PER_PART - 1) / PHONE_KEYS_PER_PART);
					for (int part = 1; part <= parts; part++)
					{
						int first = (part - 1) * PHONE_KEYS_PER_PART;
						replies.Add(NewProgrammingReply(request, function,
							"DATA", "~" + JoinKeys(keys, first, Math.Min(PHONE_KEYS_PER_PART, keys.Count - first)),
							"FIRST_BTN", (first + 1).ToString(),
							"SEQUENCE", part.ToString(),
							"STATUS", part == parts ? "4" : part == 1 ? "1" : "2"));
					}
					break;
				case "DSS1":
				case "DSS2":
				case "DSS3":
				case "DSS4":
					List<StandInKey> panel = Keys(e, function);
					int firstPart = Math.Min(CONSOLE_FIRST_PART_KEYS, panel.Count);
					replies.Add(NewProgrammingReply(request, function, "DATA", "~" + JoinKeys(panel, 0, firstPart), "MSGNUM", "1"));
					replies.Add(NewProgrammingReply(request, function, "DATA", "~" + JoinKeys(panel, firstPart, panel.Count - firstPart), "MSGNUM", "2"));
					break;
			}
			return replies;
		}

		private VspMessage NewProgrammingReply(Request request, string function, params string[] pairs)
		{
			VspMessage reply = NewPassthroughReply(PassthroughMessageType.UserProgrammingResponse, request);
			reply.AddMessagePair("FUNC", function);
			for (int i = 0; i < pairs.Length; i += 2)
			{
				reply.AddMessagePair(pairs[i], pairs[i + 1]);
			}
			return reply;
		}

		private static string Flag(bool value)
		{
			return value ? "T" : "F";
		}

		private static string Flag(bool value, string yes, string no)
		{
			return value ? yes : no;
		}

		#endregion

		#region Keys and find-me entries

		/// <summary>The keys of the phone (FUNC 2) or a console panel (DSS1-DSS4), made when first asked for.</summary>
		private List<StandInKey> Keys(StandInExtension e, string function)
		{
			List<StandInKey> keys = function == "DSS1" ? e.Console1Keys : function == "DSS2" ? e.Console2Keys
				: function == "DSS3" ? e.Console3Keys : function == "DSS4" ? e.Console4Keys : e.PhoneKeys;
			if (keys.Count == 0)
			{
				// a new phone: a key for each other station, the rest blank; a panel: all blank
				int count = function == "2" ? PhoneKeyCount(e.PhoneType) : 30;
				if (function == "2")
				{
					foreach (StandInExtension other in data.Extensions)
					{
						if (other != e && keys.Count < count)
						{
							keys.Add(new StandInKey(other.Number, other.Name));
						}
					}
				}
				while (keys.Count < count)
				{
					keys.Add(new StandInKey());
				}
			}
			return keys;
		}

		// the keys of each phone type (PHN_TYP): 12, 24 (30 keys), 48, 49 (16), 52 (36); others 30
		private static int PhoneKeyCount(string phoneType)
		{
			switch (phoneType)
			{
				case "12": return 12;
				case "48": return 48;
				case "49": return 16;
				case "52": return 36;
				default: return 30;
			}
		}

		// "code~name~code~name~..." as the service sends keys
		private static List<StandInKey> ParseKeys(string text)
		{
			List<StandInKey> keys = new List<StandInKey>();
			string[] fields = text.Split('~');
			for (int i = 0; i + 1 < fields.Length; i += 2)
			{
				keys.Add(new StandInKey(fields[i], fields[i + 1]));
			}
			return keys;
		}

		private static string JoinKeys(List<StandInKey> keys, int first, int count)
		{
			StringBuilder text = new StringBuilder();
			for (int i = first; i < first + count; i++)
			{
				text.Append(keys[i].Code).Append('~').Append(keys[i].Name).Append('~');
			}
			return text.ToString();
		}

		private static List<string> FindMeEntries(StandInExtension e)
		{
			while (e.FindMeEntries.Count < 5)
			{
				e.FindMeEntries.Add("~~~~~");
			}
			return e.FindMeEntries;
		}

		// an entry as the switch keeps it: its six fields, or "~~~~~" without a name and number
		private static string FindMeEntry(string entry)
		{
			string[] fields = entry.Split('~');
			if (fields.Length != 6 || fields[3] == "" || fields[4] == "")
			{
				return "~~~~~";
			}
			return entry;
		}

		#endregion
	}
}

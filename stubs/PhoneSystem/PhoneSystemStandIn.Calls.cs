// Calls on the phone-system stand-in (see PhoneSystemStandIn.cs): what the switch does with the call
// requests the service passes through (dial string and dial, key presses and DTMF digits, hang-up,
// conference add/remove/join, transfer, hold, the operator console commands 551-558, volume,
// call forward, refresh requests) and what it answers with, from the state below: the extension
// state (206), the display (219, 56 characters: 16 + 16 + 24), caller ID (203), conference status
// (229), call forward (214), current mode (211), date/time (216), holding calls (230), ringing
// extensions (237), area codes (244), page zones (246), site (249), port status and the operator
// call-state broadcast (OperatorData, VspMsgType 85: header, the switch's IP, call ID, line, state,
// tenant, owner, department as big-endian shorts, caller number 12 and name 16 bytes).
// A call comes in with Ring (console: call <extension> <from number or extension> [name]); a
// called extension without an end point of its own answers at once, as does the far end of an
// outside call.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemStandIn
	{
		private void AddCallHandlers()
		{
			passthroughHandlers[PassthroughMessageType.GetStateRequest] = delegate(Request r) { SendState(r.Extension); };
			passthroughHandlers[PassthroughMessageType.LcdDisplay] = HandleLcd;
			passthroughHandlers[PassthroughMessageType.KeyPress] = HandleKeyPress;
			passthroughHandlers[PassthroughMessageType.DialString] = HandleDial;
			passthroughHandlers[PassthroughMessageType.Dial] = HandleDial;
			passthroughHandlers[PassthroughMessageType.Release] = delegate(Request r) { Locked(delegate() { Release(r.Extension); }); };
			passthroughHandlers[PassthroughMessageType.ConfAdd] = HandleConfAdd;
			passthroughHandlers[PassthroughMessageType.ConfRemove] = HandleConfRemove;
			passthroughHandlers[PassthroughMessageType.ConfKill] = delegate(Request r) { Locked(delegate() { Release(r.Extension); }); };
			passthroughHandlers[PassthroughMessageType.ConfStatusReq] = delegate(Request r) { Locked(delegate() { SendConferenceStatus(r.Extension); }); };
			passthroughHandlers[PassthroughMessageType.Transfer] = HandleTransfer;
			passthroughHandlers[PassthroughMessageType.VolumeChange] = HandleVolume;
			passthroughHandlers[PassthroughMessageType.CallForward] = HandleCallForward;
			passthroughHandlers[PassthroughMessageType.CurrentMode] = delegate(Request r) { Locked(delegate() { SendCurrentMode(r.Extension); }); };
			passthroughHandlers[PassthroughMessageType.HoldingCalls] = delegate(Request r) { Locked(delegate() { SendHoldingCalls(); }); };
			passthroughHandlers[PassthroughMessageType.RingingExtensions] = delegate(Request r) { Locked(delegate() { SendRingingExtensions(); }); };
			passthroughHandlers[PassthroughMessageType.DateTimeRequest] = HandleDateTime;
			passthroughHandlers[PassthroughMessageType.AreaCodeList] = delegate(Request r) { Answer(r, PassthroughMessageType.AreaCodeList, "LOCAL_7_DIGIT", data.LocalSevenDigit, "LOCAL_10_DIGIT", data.LocalTenDigit); };
			passthroughHandlers[PassthroughMessageType.PageZonesAllowed] = delegate(Request r) { Answer(r, PassthroughMessageType.PageZonesAllowed, "PAGE_ZONES", data.PageZones); };
			passthroughHandlers[PassthroughMessageType.LocalSiteNumber] = delegate(Request r) { Answer(r, PassthroughMessageType.LocalSiteNumber, "SITE", data.LocalSite); };
			foreach (PassthroughMessageType type in new PassthroughMessageType[] { PassthroughMessageType.OperatorTransfer, PassthroughMessageType.OperatorPutInQueue,
				PassthroughMessageType.OperatorAnswerCallID, PassthroughMessageType.OperatorHoldExclHold, PassthroughMessageType.OperatorRetrieveHold,
				PassthroughMessageType.OperatorRemoveQueue, PassthroughMessageType.OperatorInBlindTransferQueue, PassthroughMessageType.OperatorHoldBlindTransfer })
			{
				passthroughHandlers[type] = HandleOperator;
			}

			// the heartbeat says whether the end point is an operator console (OPCON)
			Handler heartBeat = typeHandlers[VspMsgType.HeartBeat];
			typeHandlers[VspMsgType.HeartBeat] = delegate(Request r)
			{
				bool console = r.Message.GetMessageValue("OPCON") == "TRUE";
				lock (data)
				{
					if (console != r.Extension.OperatorConsole)
					{
						Output("extension " + r.Extension.Number + " operator console " + (console ? "active" : "inactive"));
					}
					r.Extension.OperatorConsole = console;
				}
				heartBeat(r);
			};
		}

		/// <summary>Console lines of the calls part: "call &lt;extension&gt; &lt;from&gt; [name]"; false for any other line.</summary>
		public bool CallCommand(string[] words)
		{
			if (words[0] != "call" || words.Length < 3)
			{
				return false;
			}
			if (!Ring(words[1], words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : ""))
			{
				Output("no such extension, or it is ringing already");
			}
			return true;
		}

		private void Locked(ThreadStart action)
		{
			lock (data)
			{
				action();
			}
		}

		#region Requests

		// 219 with KEY_COD (the key response report): the whole display.
		private void HandleLcd(Request request)
		{
			Locked(delegate() { SendLcd(request.Extension); });
		}

		// 220 KEY_COD: one or more "~"-ended key codes, 1-12 the dial pad (10 is 0, 11 *, 12 #).
		private void HandleKeyPress(Request request)
		{
			string[] codes = request.Message.GetMessageValue("KEY_COD").Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
			lock (data)
			{
				foreach (string code in codes)
				{
					int key;
					if (int.TryParse(code, out key))
					{
						KeyPress(request.Extension, key);
					}
				}
			}
		}

		// 240 LAC, DIAL_ST, CALLER (the client's dial plan applied) or 201 with CALL_ID from the service.
		private void HandleDial(Request request)
		{
			string lac = request.Message.GetMessageValue("LAC").TrimEnd('@');
			string number = request.Message.GetMessageValue("DIAL_ST");
			string callId = request.Message.GetMessageValue("CALL_ID");
			lock (data)
			{
				StandInExtension e = request.Extension;
				if (e.Connected != null || e.Conference.Count > 0 || e.Ringing != null)
				{
					e.Notice = "BUSY";
					UpdateExtension(e);
					return;
				}
				if (e.Mode == OffHookMode.OnHook)
				{
					GoOffHook(e);
				}
				Dial(e, lac, number, request.Message.GetMessageValue("CALLER"), callId);
			}
		}

		// 223 CONF_NM: the present call (or conference) waits for the join, the number is dialed.
		private void HandleConfAdd(Request request)
		{
			string number = request.Message.GetMessageValue("CONF_NM");
			lock (data)
			{
				StandInExtension e = request.Extension;
				if (e.Connected != null || e.Conference.Count > 0)
				{
					HoldForConference(e);
				}
				else if (e.Mode == OffHookMode.OnHook)
				{
					GoOffHook(e);
				}
				Dial(e, "", number, "", "");
				SendConferenceStatus(e);
			}
		}

		// 224 CALL_ID: that member leaves; with one member left the conference is a call again.
		private void HandleConfRemove(Request request)
		{
			string callId = request.Message.GetMessageValue("CALL_ID");
			lock (data)
			{
				StandInExtension e = request.Extension;
				StandInParty member = FindParty(e.Conference, callId) ?? FindParty(e.ConferenceHeld, callId);
				if (member == null)
				{
					return;
				}
				e.Conference.Remove(member);
				e.ConferenceHeld.Remove(member);
				EndParty(member);
				if (e.Conference.Count == 1 && e.Connected == null)
				{
					e.Connected = e.Conference[0];
					e.Conference.Clear();
				}
				UpdateExtension(e);
				SendConferenceStatus(e);
			}
		}

		// 234 BLIND, XFER_EXT / XFER_MB / XFER_SSD / XFER_NUM / XFER_DIAL_ST: the call goes on to the target.
		private void HandleTransfer(Request request)
		{
			VspMessage m = request.Message;
			string target = m.GetMessageValue("XFER_EXT") + m.GetMessageValue("XFER_MB") + m.GetMessageValue("XFER_SSD") + m.GetMessageValue("XFER_NUM") + m.GetMessageValue("XFER_DIAL_ST");
			lock (data)
			{
				StandInExtension e = request.Extension;
				StandInParty party = e.Connected;
				if (party == null)
				{
					return;
				}
				e.Connected = null;
				GoOnHook(e);
				e.Notice = "TRANSFER " + target;
				UpdateExtension(e);
				TransferParty(party, target);
			}
		}

		// 236 MODE (OffHookMode), VOLUME 0-7.
		private void HandleVolume(Request request)
		{
			int mode, volume;
			if (int.TryParse(request.Message.GetMessageValue("MODE"), out mode) && int.TryParse(request.Message.GetMessageValue("VOLUME"), out volume))
			{
				lock (data)
				{
					SetVolume(request.Extension, (OffHookMode)mode, Math.Max(0, Math.Min(7, volume)));
					UpdateExtension(request.Extension);
				}
			}
		}

		// 214: with CF_EXT, CF_MB, CF_NUMBER, LOGOFF or CFNA it sets the forward first; answered with the forward.
		private void HandleCallForward(Request request)
		{
			VspMessage m = request.Message;
			lock (data)
			{
				StandInExtension e = request.Extension;
				if (m.GetMessageValue("LOGOFF") == "TRUE")
				{
					e.ForwardType = CallFwdType.None;
					e.ForwardNumber = "";
				}
				foreach (CallFwdType type in new CallFwdType[] { CallFwdType.Extension, CallFwdType.Mailbox, CallFwdType.External })
				{
					string number = m.GetMessageValue(ForwardKey(type));
					if (number != "")
					{
						e.ForwardType = type;
						e.ForwardNumber = number;
					}
				}
				string noAnswer = m.GetMessageValue("CFNA");
				if (noAnswer == "CLEAR")
				{
					e.ForwardNoAnswerNumber = "";
					e.ForwardNoAnswer = false;
				}
				else if (noAnswer != "")
				{
					e.ForwardNoAnswerNumber = m.GetMessageValue("CFNA_NUMBER");
					e.ForwardNoAnswer = noAnswer == "ENABLED";
				}
				SendCallForward(e);
				if (e.Mode == OffHookMode.OnHook)
				{
					SendLcd(e);
				}
			}
		}

		private static string ForwardKey(CallFwdType type)
		{
			return type == CallFwdType.Extension ? "CF_EXT" : type == CallFwdType.Mailbox ? "CF_MB" : "CF_NUMBER";
		}

		// 215: DATE ~MM~dd~yyyy, TIME ~H~mm~ss (the switch's clock).
		private void HandleDateTime(Request request)
		{
			DateTime now = DateTime.Now;
			Answer(request, PassthroughMessageType.DateTimeResponse, "DATE", now.ToString("~MM~dd~yyyy"), "TIME", now.ToString("~H~mm~ss"));
		}

		// 551-558 CALL_ID, LINE (NUM, HOLD_TYP): the operator console's actions on a call in its list.
		private void HandleOperator(Request request)
		{
			VspMessage m = request.Message;
			PassthroughMessageType type = (PassthroughMessageType)int.Parse(m.GetMessageValue("MSG_TYP"));
			lock (data)
			{
				StandInOperatorCall call = data.OperatorCalls.Find(delegate(StandInOperatorCall c) { return c.Party.CallId == m.GetMessageValue("CALL_ID"); });
				if (call == null || call.State == LorritorOperatorCallState.Handled)
				{
					Output("no operator call " + m.GetMessageValue("CALL_ID"));
					return;
				}
				StandInExtension e = request.Extension;
				if (e.Connected != null && e.Connected != call.Party && (type == PassthroughMessageType.OperatorAnswerCallID
					|| type == PassthroughMessageType.OperatorRemoveQueue || type == PassthroughMessageType.OperatorRetrieveHold))
				{
					// the console's present call waits on hold
					StandInOperatorCall present = FindOperatorCall(e.Connected);
					Hold(e, e.Connected, false);
					e.Connected = null;
					if (present != null)
					{
						present.State = LorritorOperatorCallState.OnHold;
						BroadcastOperatorCall(present);
					}
				}
				switch (type)
				{
					case PassthroughMessageType.OperatorAnswerCallID:
						TakeParty(call.Party, e);
						Connect(e, call.Party);
						call.State = LorritorOperatorCallState.Answered;
						break;
					case PassthroughMessageType.OperatorPutInQueue:
						TakeParty(call.Party, e);
						call.State = LorritorOperatorCallState.InOperatorQueue;
						break;
					case PassthroughMessageType.OperatorRemoveQueue:
						TakeParty(call.Party, e);
						Connect(e, call.Party);
						call.State = LorritorOperatorCallState.RemovedFromQueue;
						break;
					case PassthroughMessageType.OperatorHoldExclHold:
						TakeParty(call.Party, e);
						Hold(e, call.Party, m.GetMessageValue("HOLD_TYP") == "EXCL");
						call.State = m.GetMessageValue("HOLD_TYP") == "EXCL" ? LorritorOperatorCallState.OnExclusiveHold : LorritorOperatorCallState.OnHold;
						break;
					case PassthroughMessageType.OperatorRetrieveHold:
						TakeParty(call.Party, e);
						Connect(e, call.Party);
						call.State = LorritorOperatorCallState.RemovedFromHold;
						break;
					default:
						// transfer, queue blind transfer, hold blind transfer: the call leaves the console
						TakeParty(call.Party, e);
						call.State = LorritorOperatorCallState.Handled;
						TransferParty(call.Party, m.GetMessageValue("NUM"));
						break;
				}
				SendHoldingCalls();
				UpdateExtension(e);
				BroadcastOperatorCall(call);
			}
		}

		private void Answer(Request request, PassthroughMessageType type, params string[] pairs)
		{
			VspMessage reply = NewPassthroughReply(type, request);
			for (int i = 0; i < pairs.Length; i += 2)
			{
				reply.AddMessagePair(pairs[i], pairs[i + 1]);
			}
			Send(reply, request);
		}

		#endregion

		#region Calls

		/// <summary>An outside caller (a number) or another extension calls the extension.</summary>
		public bool Ring(string extensionNumber, string from, string name)
		{
			lock (data)
			{
				StandInExtension e = Forwarded(data.FindExtension(extensionNumber));
				bool operatorCall = e != null && e.Number == data.OperatorExtension && data.FindExtension(from) == null;
				if (e == null || (e.Ringing != null && !operatorCall))
				{
					return false;
				}
				StandInParty party = NewParty(from, name, "");
				if (party == null || party.Extension == e)
				{
					return false;
				}
				if (party.Extension != null)
				{
					// the calling station hears it ring
					StandInParty called = Mirror(party, e);
					Connect(party.Extension, called);
				}
				if (e.Number == data.OperatorExtension && party.CoLine > 0)
				{
					StandInOperatorCall call = new StandInOperatorCall();
					call.Party = party;
					data.OperatorCalls.Add(call);
					BroadcastOperatorCall(call);
					if (e.Ringing != null)
					{
						// the station rings with another call: this one waits in the console's list
						return true;
					}
				}
				Ring(e, party);
				return true;
			}
		}

		private void Ring(StandInExtension e, StandInParty party)
		{
			bool busy = e.Connected != null || e.Conference.Count > 0 || e.Dialing;
			e.Ringing = party;
			e.Notice = "";
			UpdateExtension(e);
			SendToExtension(e, NewMessage(e, PassthroughMessageType.CallerId, "CALL_ID", party.CallId, "NAME", party.Name, "NUMBER", party.Number,
				"OFFH_TIME", "0", "RECALLED", "0", "CAMPEDON", busy ? "1" : "0", "CO", party.CoLine.ToString()));
			SendRingingExtensions();
			if (e.EndPoint == "" && !busy)
			{
				// nobody to press a key there: the station answers
				Answer(e);
			}
		}

		private void Answer(StandInExtension e)
		{
			StandInParty party = e.Ringing;
			if (party == null)
			{
				return;
			}
			e.Ringing = null;
			StandInOperatorCall call = FindOperatorCall(party);
			if (call != null)
			{
				call.State = LorritorOperatorCallState.Answered;
				BroadcastOperatorCall(call);
			}
			Connect(e, party);
			SendRingingExtensions();
		}

		private void Connect(StandInExtension e, StandInParty party)
		{
			if (e.Mode == OffHookMode.OnHook)
			{
				GoOffHook(e);
			}
			e.Dialing = false;
			e.Digits = "";
			e.Connected = party;
			e.Notice = "";
			UpdateExtension(e);
		}

		// The switch's side of a dial: an extension it holds rings, anything else goes out on a CO line.
		private void Dial(StandInExtension e, string lac, string number, string name, string callId)
		{
			StandInExtension called = Forwarded(data.FindExtension(number));
			if (called == e || (called == null && lac == "0" && number != "911"))
			{
				e.Notice = "INVALID NUMBER";
				UpdateExtension(e);
				return;
			}
			if (called != null && called.EndPoint == "" && (called.Connected != null || called.Conference.Count > 0 || called.Ringing != null))
			{
				e.Notice = "BUSY";
				UpdateExtension(e);
				return;
			}
			StandInParty party = NewParty(number, called != null ? called.Name : name, callId);
			if (party == null)
			{
				e.Notice = "ALL LINES BUSY";
				UpdateExtension(e);
				return;
			}
			if (called != null)
			{
				Ring(called, Mirror(party, e));
			}
			e.LastNumber = number;
			Connect(e, party);
		}

		// A station forwarded to another station: that one gets its calls.
		private StandInExtension Forwarded(StandInExtension e)
		{
			StandInExtension to = e != null && e.ForwardType == CallFwdType.Extension ? data.FindExtension(e.ForwardNumber) : null;
			return to != null ? to : e;
		}

		// The same call as the other station sees it (its far end is the station e).
		private static StandInParty Mirror(StandInParty party, StandInExtension e)
		{
			StandInParty mirror = new StandInParty();
			mirror.Number = e.Number;
			mirror.Name = e.Name;
			mirror.CallId = party.CallId;
			mirror.Extension = e;
			party.Other = mirror;
			mirror.Other = party;
			return mirror;
		}

		private void KeyPress(StandInExtension e, int key)
		{
			e.Notice = "";
			if (key >= 1 && key <= 12)
			{
				Digit(e, key == 10 ? '0' : key == 11 ? '*' : key == 12 ? '#' : (char)('0' + key));
				return;
			}
			switch (key)
			{
				case 17:		// Record
					if (e.Connected != null)
					{
						e.RecordingConversation = !e.RecordingConversation;
					}
					else
					{
						e.RecordingMemo = !e.RecordingMemo;
					}
					break;
				case 18:		// Park
				case 35:		// Hold
				case 19:		// Exclusive hold
					if (e.Connected != null)
					{
						StandInParty party = e.Connected;
						e.Connected = null;
						Hold(e, party, key == 19);
						GoOnHook(e);
						SendHoldingCalls();
						StandInOperatorCall call = FindOperatorCall(party);
						if (call != null)
						{
							call.State = key == 19 ? LorritorOperatorCallState.OnExclusiveHold : LorritorOperatorCallState.OnHold;
							BroadcastOperatorCall(call);
						}
					}
					else if (key == 19)
					{
						StandInHeldCall held = data.Held.FindLast(delegate(StandInHeldCall h) { return h.Exclusive && h.Holder == e; });
						if (held != null)
						{
							Retrieve(e, held);
						}
					}
					else
					{
						e.KeyMode = "PICKUP";
						e.Digits = "";
					}
					break;
				case 20:		// Mute / DND
					if (e.Connected != null || e.Conference.Count > 0)
					{
						e.Mute = !e.Mute;
					}
					else
					{
						e.Dnd = !e.Dnd;
					}
					SendCurrentMode(e);
					break;
				case 21:		// Answer / Speaker
					if (e.Ringing != null)
					{
						Answer(e);
					}
					else if (e.Mode == OffHookMode.OnHook)
					{
						GoOffHook(e);
					}
					else
					{
						Release(e);
					}
					break;
				case 22:		// Volume down
				case 23:		// Volume up
					if (e.Mode != OffHookMode.OnHook)
					{
						SetVolume(e, e.Mode, Math.Max(0, Math.Min(7, Volume(e, e.Mode) + (key == 23 ? 1 : -1))));
					}
					break;
				case 26:		// Redial
					if (e.LastNumber != "" && e.Connected == null)
					{
						if (e.Mode == OffHookMode.OnHook)
						{
							GoOffHook(e);
						}
						Dial(e, "", e.LastNumber, "", "");
					}
					break;
				case 27:		// Conference: first press holds the call for the join, the next one joins
					if (e.ConferenceHeld.Count > 0 && (e.Connected != null || e.Conference.Count > 0))
					{
						e.Conference.AddRange(e.ConferenceHeld);
						e.ConferenceHeld.Clear();
						if (e.Connected != null)
						{
							e.Conference.Add(e.Connected);
							e.Connected = null;
						}
						SendConferenceStatus(e);
					}
					else if (e.Connected != null || e.Conference.Count > 0)
					{
						HoldForConference(e);
						SendConferenceStatus(e);
					}
					break;
				case 28:		// Release
					Release(e);
					return;
				case 31:		// Forward: the digits that follow are the destination; pressed again it clears the forward
					if (e.ForwardType != CallFwdType.None)
					{
						e.ForwardType = CallFwdType.None;
						e.ForwardNumber = "";
						SendCallForward(e);
					}
					else
					{
						e.KeyMode = "FORWARD";
						e.Digits = "";
					}
					break;
				case 1376:		// Day / night: auto, day, night
					data.DayNightMode = data.DayNightMode >= LorritorDayNightMode.Night ? LorritorDayNightMode.Auto : data.DayNightMode + 1;
					SendCurrentMode(e);
					break;
				case 1384:		// Message monitor
					e.VoiceMailMonitor = !e.VoiceMailMonitor;
					SendCurrentMode(e);
					break;
				case 1411:		// Quick switch
					e.QuickSwitch = !e.QuickSwitch;
					SendCurrentMode(e);
					break;
				default:
					// any other key reaches the switch and shows on the display
					e.Notice = "KEY " + key;
					break;
			}
			UpdateExtension(e);
		}

		private void Digit(StandInExtension e, char digit)
		{
			if (e.Connected != null || e.Conference.Count > 0)
			{
				// DTMF to the far end
				e.Notice = "DTMF " + digit;
				UpdateExtension(e);
				return;
			}
			if (e.KeyMode == "" && e.Mode == OffHookMode.OnHook)
			{
				GoOffHook(e);
			}
			if (digit != '#')
			{
				e.Digits += digit;
			}
			if (e.KeyMode == "FORWARD")
			{
				StandInExtension to = data.FindExtension(e.Digits);
				if ((to != null && to != e) || (digit == '#' && e.Digits != ""))
				{
					e.ForwardType = to != null ? CallFwdType.Extension : CallFwdType.External;
					e.ForwardNumber = e.Digits;
					e.KeyMode = "";
					e.Digits = "";
					SendCallForward(e);
				}
			}
			else if (e.KeyMode == "PICKUP")
			{
				StandInHeldCall held = data.Held.Find(delegate(StandInHeldCall h) { return !h.Exclusive && h.Port == e.Digits.PadLeft(4, '0'); });
				if (held != null)
				{
					e.KeyMode = "";
					Retrieve(e, held);
					return;
				}
			}
			else if (data.FindExtension(e.Digits) != null || digit == '#')
			{
				// an extension is complete as soon as it matches, anything else with #
				string number = e.Digits;
				e.Digits = "";
				if (data.FindExtension(number) != null)
				{
					Dial(e, "0", number, "", "");
				}
				else
				{
					Dial(e, "9", number.StartsWith("9") ? number.Substring(1) : number, "", "");
				}
				return;
			}
			UpdateExtension(e);
		}

		private void GoOffHook(StandInExtension e)
		{
			e.Mode = OffHookMode.OffHookSpeaker;
			e.OffHookSince = DateTime.Now;
			e.Dialing = true;
			e.Digits = "";
		}

		private void GoOnHook(StandInExtension e)
		{
			e.Mode = OffHookMode.OnHook;
			e.Dialing = false;
			e.Digits = "";
			e.KeyMode = "";
			e.Mute = false;
			e.RecordingConversation = false;
		}

		// Release: every call of the extension ends (the parties on conference hold too).
		private void Release(StandInExtension e)
		{
			List<StandInParty> parties = new List<StandInParty>(e.Conference);
			parties.AddRange(e.ConferenceHeld);
			if (e.Connected != null)
			{
				parties.Add(e.Connected);
			}
			bool conference = e.Conference.Count > 0 || e.ConferenceHeld.Count > 0;
			e.Connected = null;
			e.Conference.Clear();
			e.ConferenceHeld.Clear();
			foreach (StandInParty party in parties)
			{
				EndParty(party);
				StandInOperatorCall call = FindOperatorCall(party);
				if (call != null)
				{
					call.State = LorritorOperatorCallState.Handled;
					BroadcastOperatorCall(call);
				}
			}
			GoOnHook(e);
			e.Notice = "";
			UpdateExtension(e);
			if (conference)
			{
				SendConferenceStatus(e);
			}
		}

		private void HoldForConference(StandInExtension e)
		{
			if (e.Connected != null)
			{
				e.ConferenceHeld.Add(e.Connected);
				e.Connected = null;
			}
			e.ConferenceHeld.AddRange(e.Conference);
			e.Conference.Clear();
			e.Dialing = true;
			e.Digits = "";
			e.Notice = "CONF - DIAL NEXT";
			UpdateExtension(e);
		}

		private void Hold(StandInExtension e, StandInParty party, bool exclusive)
		{
			StandInHeldCall held = new StandInHeldCall();
			held.Party = party;
			held.Holder = e;
			held.Exclusive = exclusive;
			held.Since = DateTime.Now;
			held.Port = (party.CoLine > 0 ? party.CoLine : data.CoLines + (party.Extension != null ? party.Extension.Port : 0)).ToString("D4");
			data.Held.Add(held);
		}

		private void Retrieve(StandInExtension e, StandInHeldCall held)
		{
			data.Held.Remove(held);
			SendHoldingCalls();
			StandInOperatorCall call = FindOperatorCall(held.Party);
			if (call != null)
			{
				call.State = LorritorOperatorCallState.RemovedFromHold;
				BroadcastOperatorCall(call);
			}
			Connect(e, held.Party);
		}

		// Takes the party from wherever it is now (ringing, connected, held) without ending it; the
		// extension the caller goes on with is not updated here.
		private void TakeParty(StandInParty party, StandInExtension goingOn = null)
		{
			data.Held.RemoveAll(delegate(StandInHeldCall h) { return h.Party == party; });
			foreach (StandInExtension e in data.Extensions)
			{
				bool taken = e.Ringing == party || e.Connected == party;
				if (e.Ringing == party)
				{
					e.Ringing = null;
					SendRingingExtensions();
				}
				if (e.Connected == party)
				{
					e.Connected = null;
					GoOnHook(e);
				}
				if (taken && e != goingOn)
				{
					UpdateExtension(e);
				}
			}
		}

		private void TransferParty(StandInParty party, string target)
		{
			StandInExtension to = data.FindExtension(target);
			if (to != null && to.Ringing == null)
			{
				Ring(to, party);
			}
			else
			{
				EndParty(party);
			}
		}

		// The far end of a party leaves: a CO line is freed, a station goes back on hook.
		private void EndParty(StandInParty party)
		{
			if (party.CoLine > 0)
			{
				data.BusyCoLines.Remove(party.CoLine);
			}
			if (party.Extension != null && party.Other != null)
			{
				StandInExtension other = party.Extension;
				if (other.Connected == party.Other)
				{
					other.Connected = null;
					GoOnHook(other);
				}
				if (other.Ringing == party.Other)
				{
					other.Ringing = null;
					SendRingingExtensions();
				}
				other.Conference.Remove(party.Other);
				UpdateExtension(other);
			}
			BroadcastPortStatus();
		}

		/// <summary>A party for a number: a station of the switch, or an outside number on the next free CO line (null if none).</summary>
		private StandInParty NewParty(string number, string name, string callId)
		{
			StandInParty party = new StandInParty();
			party.Number = number;
			party.Name = name;
			party.CallId = callId != "" ? callId : (++data.CallSequence).ToString();
			StandInExtension station = data.FindExtension(number);
			if (station != null)
			{
				party.Extension = station;
				if (name == "")
				{
					party.Name = station.Name;
				}
				return party;
			}
			for (int line = 1; line <= data.CoLines; line++)
			{
				if (!data.BusyCoLines.Contains(line))
				{
					data.BusyCoLines.Add(line);
					party.CoLine = line;
					if (party.Name == "")
					{
						party.Name = "CO " + line;
					}
					return party;
				}
			}
			return null;
		}

		private static StandInParty FindParty(List<StandInParty> parties, string callId)
		{
			return parties.Find(delegate(StandInParty p) { return p.CallId == callId; });
		}

		private StandInOperatorCall FindOperatorCall(StandInParty party)
		{
			return data.OperatorCalls.Find(delegate(StandInOperatorCall c) { return c.Party == party && c.State != LorritorOperatorCallState.Handled; });
		}

		private static int Volume(StandInExtension e, OffHookMode mode)
		{
			return mode == OffHookMode.OffHookHandSet ? e.VolumeHandset : mode == OffHookMode.OffHookHeadSet ? e.VolumeHeadset : e.VolumeSpeaker;
		}

		private static void SetVolume(StandInExtension e, OffHookMode mode, int volume)
		{
			if (mode == OffHookMode.OffHookHandSet)
			{
				e.VolumeHandset = volume;
			}
			else if (mode == OffHookMode.OffHookHeadSet)
			{
				e.VolumeHeadset = volume;
			}
			else
			{
				e.VolumeSpeaker = volume;
			}
		}

		#endregion

		#region Messages to the service

		// After every change: the port state, the extension state and the display.
		private void UpdateExtension(StandInExtension e)
		{
			PortStatus status = e.Mode != OffHookMode.OnHook || e.Connected != null || e.Conference.Count > 0 ? PortStatus.OffHook : e.Dnd ? PortStatus.DND : PortStatus.OnHook;
			bool changed = status != e.Status;
			UpdateCallLog(e);
			e.Status = status;
			SendState(e);
			SendLcd(e);
			if (changed)
			{
				BroadcastPortStatus();
			}
		}

		/// <summary>The extension state (206): CALL_ID, STATE (one character per flag), VOL and the numbers around the call.</summary>
		public VspMessage GetStateMessage(StandInExtension e)
		{
			lock (data)
			{
				bool connected = e.Connected != null || e.Conference.Count > 0;
				StandInParty party = e.Connected ?? (e.Ringing ?? (e.Conference.Count > 0 ? e.Conference[0] : null));
				StandInHeldCall held = data.Held.FindLast(delegate(StandInHeldCall h) { return h.Holder == e; });
				StringBuilder state = new StringBuilder();
				state.Append(e.Mode != OffHookMode.OnHook ? '1' : '0');
				state.Append(e.Dialing && !connected ? '1' : '0');
				state.Append(connected ? '1' : '0');
				state.Append(e.Conference.Count > 0 ? '1' : '0');
				state.Append(e.Ringing != null ? '1' : '0');
				state.Append("00");
				state.Append((int)e.Mode);
				state.Append('0');
				state.Append(e.RecordingMemo ? '1' : '0');
				state.Append(e.RecordingConversation ? '1' : '0');
				state.Append("01");
				state.Append("00");
				state.Append(held != null || e.ConferenceHeld.Count > 0 ? '1' : '0');

				return NewMessage(e, PassthroughMessageType.GetStateResponse,
					"CALL_ID", party != null ? party.CallId : "0",
					"STATE", state.ToString(),
					"VOL", e.VolumeSpeaker + "~" + e.VolumeHandset + "~" + e.VolumeHeadset,
					"CONN_TO", connected && party != null ? party.Name : "",
					"CONN_TO_NUM", connected && party != null ? party.Number : "",
					"DIALED_EXT", e.Digits,
					"CONF_HOST_EXT", e.Conference.Count > 0 ? e.Number : "",
					"EXT_HOLD_NUM", held != null ? held.Party.Number : e.ConferenceHeld.Count > 0 ? e.ConferenceHeld[0].Number : "",
					"CONF_MEM_CNT", e.Conference.Count.ToString(),
					"OFFH_TIME", e.Mode != OffHookMode.OnHook ? ((int)(DateTime.Now - e.OffHookSince).TotalSeconds).ToString() : "0");
			}
		}

		/// <summary>The display as the phone shows it: 16 + 16 + 24 characters.</summary>
		public string GetLcd(StandInExtension e)
		{
			lock (data)
			{
				string line1, line2, line3;
				if (e.Ringing != null)
				{
					line1 = "CALL FROM";
					line2 = e.Ringing.Name;
					line3 = e.Ringing.Number;
				}
				else if (e.Conference.Count > 0)
				{
					line1 = "CONFERENCE";
					line2 = (e.Conference.Count + 1) + " PARTIES";
					line3 = e.Notice;
				}
				else if (e.Connected != null)
				{
					line1 = e.Connected.Name;
					line2 = e.Connected.Number;
					line3 = e.Notice != "" ? e.Notice : e.RecordingConversation ? "RECORDING" : "CONNECTED";
				}
				else if (e.KeyMode != "")
				{
					line1 = e.KeyMode == "FORWARD" ? "FORWARD TO" : "HOLD PICKUP";
					line2 = e.Digits;
					line3 = e.Notice;
				}
				else if (e.Mode != OffHookMode.OnHook)
				{
					line1 = "DIAL";
					line2 = e.Digits;
					line3 = e.Notice;
				}
				else
				{
					line1 = e.Name;
					line2 = DateTime.Now.ToString("MMM dd HH:mm");
					StandInHeldCall held = data.Held.FindLast(delegate(StandInHeldCall h) { return h.Holder == e; });
					line3 = e.Notice != "" ? e.Notice : held != null ? "HOLD " + held.Party.Number : e.Dnd ? "DND" : e.ForwardType != CallFwdType.None ? "FWD " + e.ForwardNumber : "";
				}
				if (line1.Trim() == "")
				{
					// the display text is sent trimmed: a blank first line would move the rest
					line1 = e.Number;
				}
				return Fit(line1, 16) + Fit(line2, 16) + Fit(line3, 24);
			}
		}

		private static string Fit(string text, int length)
		{
			text = text ?? "";
			return text.Length > length ? text.Substring(0, length) : text.PadRight(length);
		}

		private void SendState(StandInExtension e)
		{
			SendToExtension(e, GetStateMessage(e));
		}

		private void SendLcd(StandInExtension e)
		{
			e.Lcd = GetLcd(e);
			SendToExtension(e, NewMessage(e, PassthroughMessageType.LcdDisplay, "LCD", e.Lcd, "START", "0", "LENGTH", "56"));
		}

		// CONF_ST ~name~callid per member, CONF_MEM_NUMBERS ~number per member.
		private void SendConferenceStatus(StandInExtension e)
		{
			List<StandInParty> members = new List<StandInParty>(e.Conference);
			members.AddRange(e.ConferenceHeld);
			if (members.Count > 0 && e.Connected != null)
			{
				members.Add(e.Connected);
			}
			StringBuilder status = new StringBuilder("u");
			StringBuilder numbers = new StringBuilder();
			foreach (StandInParty member in members)
			{
				status.Append("~" + member.Name + "~" + member.CallId);
				numbers.Append("~" + member.Number);
			}
			SendToExtension(e, NewMessage(e, PassthroughMessageType.ConfStatus, "CONF_ST", status.ToString(), "CONF_MEM_NUMBERS", numbers.ToString()));
		}

		private void SendCallForward(StandInExtension e)
		{
			VspMessage message = NewMessage(e, PassthroughMessageType.CallForward);
			if (e.ForwardType != CallFwdType.None)
			{
				message.AddMessagePair(ForwardKey(e.ForwardType), e.ForwardNumber);
			}
			message.AddMessagePair("CFNA", e.ForwardNoAnswer ? "ENABLED" : "DISABLED");
			message.AddMessagePair("CFNA_NUMBER", e.ForwardNoAnswerNumber);
			SendToExtension(e, message);
		}

		// MODE: index 0 unused, mute, DND, day/night authorized, day/night mode, VM monitor, quick switch, greeting reminder.
		private void SendCurrentMode(StandInExtension e)
		{
			string mode = "0" + (e.Mute ? "1" : "0") + (e.Dnd ? "1" : "0") + "1" + (int)data.DayNightMode + (e.VoiceMailMonitor ? "1" : "0") + (e.QuickSwitch ? "1" : "0") + "0";
			SendToExtension(e, NewMessage(e, PassthroughMessageType.CurrentMode, "MODE", mode));
		}

		// Broadcast: DATA u~name~port[~E~port]~seconds per held call ("EXT nnn" for a station, the number of an outside caller).
		private void SendHoldingCalls()
		{
			StringBuilder held = new StringBuilder("u");
			foreach (StandInHeldCall h in data.Held)
			{
				held.Append("~" + (h.Party.Extension != null ? "EXT " + h.Party.Number : h.Party.Number != "" ? h.Party.Number : "CO"));
				held.Append(h.Exclusive ? "~E~" + h.Port : "~" + h.Port);
				held.Append("~" + (int)(DateTime.Now - h.Since).TotalSeconds);
			}
			Broadcast(NewMessage(null, PassthroughMessageType.HoldingCalls, "DATA", held.ToString()));
			foreach (StandInExtension e in data.Extensions)
			{
				if (e.EndPoint != "")
				{
					SendState(e);
				}
			}
		}

		// Broadcast: EXT_LIST ~ext~ext of the stations ringing now.
		private void SendRingingExtensions()
		{
			StringBuilder ringing = new StringBuilder();
			foreach (StandInExtension e in data.Extensions)
			{
				if (e.Ringing != null)
				{
					ringing.Append("~" + e.Number);
				}
			}
			Broadcast(NewMessage(null, PassthroughMessageType.RingingExtensions, "EXT_LIST", ringing.Append("~").ToString()));
		}

		/// <summary>The operator call-state broadcast (OperatorData) of one call.</summary>
		public byte[] GetOperatorCallMessage(StandInOperatorCall call)
		{
			byte[] message = new byte[53];
			message[4] = (byte)VspMsgType.OperatorData;
			IPAddress.Parse(data.Address).GetAddressBytes().CopyTo(message, 7);
			int callId;
			int.TryParse(call.Party.CallId, out callId);
			for (int i = 0; i < 4; i++)
			{
				message[11 + i] = (byte)(callId >> (24 - 8 * i));
			}
			StandInExtension owner = data.Extensions.Find(delegate(StandInExtension e) { return e.Connected == call.Party || e.Ringing == call.Party; });
			int ownerNumber;
			int.TryParse(owner != null ? owner.Number : "0", out ownerNumber);
			SetShort(message, 15, call.Party.CoLine);
			SetShort(message, 17, (int)call.State);
			SetShort(message, 19, 1);
			SetShort(message, 21, ownerNumber);
			SetShort(message, 23, data.OperatorDepartment);
			PutText(message, 25, call.Party.Number, 12);
			PutText(message, 37, call.Party.Name, 16);
			return message;
		}

		private static void PutText(byte[] message, int index, string text, int length)
		{
			text = text.Length > length ? text.Substring(0, length) : text;
			Encoding.ASCII.GetBytes(text, 0, text.Length, message, index);
		}

		private void BroadcastOperatorCall(StandInOperatorCall call)
		{
			byte[] message = GetOperatorCallMessage(call);
			sender.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(data.Address), StatusPortNumber));
		}

		/// <summary>A passthrough from the switch; for one extension (EXT, PW) or, with e null, for every end point.</summary>
		private VspMessage NewMessage(StandInExtension e, PassthroughMessageType type, params string[] pairs)
		{
			VspMessage message = new VspMessage(VspMsgType.Passthrough);
			message.AddMessagePair("MSG_BEG", "VSP");
			message.AddMessagePair("MSG_END", "VSP");
			message.AddMessagePair("MSG_TYP", ((int)type).ToString());
			if (e != null)
			{
				message.AddMessagePair("EXT", e.Number);
				message.AddMessagePair("PW", ExtensionSettings.EncodePassword(e.Password));
			}
			for (int i = 0; i < pairs.Length; i += 2)
			{
				message.AddMessagePair(pairs[i], pairs[i + 1]);
			}
			return message;
		}

		private void SendToExtension(StandInExtension e, VspMessage message)
		{
			if (e.EndPoint != "")
			{
				byte[] bytes = message.GetBinaryMessage("", "", "", "");
				sender.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse(e.EndPoint), StatusPortNumber));
			}
		}

		private void Broadcast(VspMessage message)
		{
			byte[] bytes = message.GetBinaryMessage("", "", "", "");
			sender.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse(data.Address), StatusPortNumber));
		}

		// The CO lines' part of the port status: a line with a call on it is off hook.
		private void SetCoLineStatus(PortStatus[] table)
		{
			foreach (int line in data.BusyCoLines)
			{
				if (line <= data.CoLines)
				{
					table[line - 1] = PortStatus.OffHook;
				}
			}
		}

		#endregion
	}

	/// <summary>One end of a call as the switch sees it: a station of its own or an outside number on a CO line.</summary>
	public class StandInParty
	{
		public string Number = "";
		public string Name = "";
		public string CallId = "";
		public int CoLine = 0;
		public StandInExtension Extension = null;
		// the station's view of the same call, for a call between two stations
		public StandInParty Other = null;
	}

	public class StandInHeldCall
	{
		public StandInParty Party;
		public StandInExtension Holder;
		public bool Exclusive;
		public string Port = "";
		public DateTime Since;
	}

	public class StandInOperatorCall
	{
		public StandInParty Party;
		public LorritorOperatorCallState State = LorritorOperatorCallState.Ringing;
	}

	public partial class PhoneSystemData
	{
		// the station that gets the operator console's calls, and the department its broadcasts name
		public string OperatorExtension = "100";
		public int OperatorDepartment = 0x20;

		// answers to the area code (dial plan), page zone and site requests
		public string LocalSevenDigit = "~480~";
		public string LocalTenDigit = "~602~623~";
		public string PageZones = "~0~1~2~599~";
		public string LocalSite = "000";

		public LorritorDayNightMode DayNightMode = LorritorDayNightMode.Auto;

		// run-time state: held calls, the operator console's calls, busy CO lines, the last call ID
		[XmlIgnore] public List<StandInHeldCall> Held = new List<StandInHeldCall>();
		[XmlIgnore] public List<StandInOperatorCall> OperatorCalls = new List<StandInOperatorCall>();
		[XmlIgnore] public List<int> BusyCoLines = new List<int>();
		[XmlIgnore] public int CallSequence = 1000;
	}

	public partial class StandInExtension
	{
		[XmlAttribute] public int VolumeSpeaker = 4;
		[XmlAttribute] public int VolumeHandset = 4;
		[XmlAttribute] public int VolumeHeadset = 4;
		[XmlAttribute] public bool Dnd = false;
		[XmlAttribute] public bool VoiceMailMonitor = false;
		[XmlAttribute] public bool QuickSwitch = false;
		[XmlAttribute] public CallFwdType ForwardType = CallFwdType.None;
		[XmlAttribute] public string ForwardNumber = "";
		[XmlAttribute] public bool ForwardNoAnswer = false;
		[XmlAttribute] public string ForwardNoAnswerNumber = "";

		// run-time state of the station's calls
		[XmlIgnore] public bool OperatorConsole = false;
		[XmlIgnore] public OffHookMode Mode = OffHookMode.OnHook;
		[XmlIgnore] public DateTime OffHookSince = DateTime.MinValue;
		[XmlIgnore] public bool Dialing = false;
		[XmlIgnore] public string Digits = "";
		[XmlIgnore] public string KeyMode = "";
		[XmlIgnore] public StandInParty Ringing = null;
		[XmlIgnore] public StandInParty Connected = null;
		[XmlIgnore] public List<StandInParty> Conference = new List<StandInParty>();
		[XmlIgnore] public List<StandInParty> ConferenceHeld = new List<StandInParty>();
		[XmlIgnore] public bool Mute = false;
		[XmlIgnore] public bool RecordingMemo = false;
		[XmlIgnore] public bool RecordingConversation = false;
		[XmlIgnore] public string LastNumber = "";
		[XmlIgnore] public string Notice = "";
		[XmlIgnore] public string Lcd = "";
	}
}

// Voice mail, call log and wave transfer of the phone-system stand-in (see PhoneSystemStandIn.cs), for the
// mailboxes it keeps (PhoneSystemData.VoiceMail.cs):
//   VMControl (MSG_TYP 300, framed MSG_BEG Juniper) on the voicemail command port, with CMD and VMID:
//     List      one VMControl CMD List message per message of the mailbox (VM_MSG_ID, TIMESTAMP, DURATION,
//               ANI, CALLER, KSU_MTYPE, STATUS) with COUNT, the number of messages; COUNT 0 once when empty
//     Play, Stop, Pause, Rewind, FastFwd   play the message; Delete, Purge, Undelete, Save change the
//               mailbox; Reply records a message to the caller, Callback calls the caller back
//     each answered with CpState (MSG_TYP 400, STATE a LorritorCPState number, VM_MSG_ID) and CpEvent
//     (MSG_TYP 600, EVENT PLAYED, ENDOFPLAY, DELETED, PURGED, SAVED, SAVEDASNEW, VM_MSG_ID)
//   Call-log records of the calls that end (MSG_TYP LorritorMessageTypes EndCalled / EndConnected, TIMESTAMP,
//   DURATION, NUMBER, CALLER, KSU_CTYPE Inbound/Outbound/Transfer), followed from the extensions' calls
//   (PhoneSystemStandIn.Calls.cs); a call ringing unanswered goes to voice mail and leaves a message.
//   These go to the service's add-in port (UDP prefix*1000+AddInPort) without the 5-byte header.
//   TCP prefix*1000+WavXferPort: a message's wave data, in the download format at the top of 004's
//   CoreTelephony.StatusAndWavePorts.cs, answered on the service's wave listen port (UDP prefix*1000+WavXferListenPort).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemStandIn
	{
		private static readonly byte[] WaveMessageEnd = Encoding.ASCII.GetBytes("MSG_END\0WAV\0");

		private TcpListener waveListener;
		private int lastWaveSession = 0;
		// the message each extension is playing (run-time state)
		private Dictionary<string, Playback> playbacks = new Dictionary<string, Playback>();
		// each extension's calls as the call log last saw them: the one ringing, the ones it is in
		private Dictionary<string, StandInParty> callLogRinging = new Dictionary<string, StandInParty>();
		private Dictionary<string, List<CallLogCall>> callLogCalls = new Dictionary<string, List<CallLogCall>>();
		private Dictionary<string, Timer> noAnswerTimers = new Dictionary<string, Timer>();

		/// <summary>Every voice-mail and wave request handled, as "CMD id", "MSG_TYP id" or "GetWavBlock id block" (for tests).</summary>
		public List<string> VoiceMailReceived = new List<string>();

		private class Playback
		{
			public StandInVoiceMail Message;
			public IPAddress To;
			public double Position;		// seconds played before Started
			public DateTime Started;
			public bool Paused;
			public Timer EndTimer;
		}

		private class CallLogCall
		{
			public StandInParty Party;
			public DateTime Since;
			public string CallType;
		}

		private class WaveSession
		{
			public int Id;
			public byte[] Wave;
			public int Blocks;
		}

		// The voicemail command port: VMControl requests of an extension here, with its password, are
		// handled; anything else is logged.
		private void DispatchVoiceMail(VspMessage message, IPAddress from)
		{
			Request request = new Request();
			request.Message = message;
			request.From = from;
			lock (data)
			{
				request.Extension = data.FindExtension(message.GetMessageValue("EXT"));
				if (request.Extension == null || ExtensionSettings.DecodePassword(message.GetMessageValue("PW")) != request.Extension.Password)
				{
					Output("voicemail command for an unknown extension or with a wrong password, not answered - " + message.ToString());
					return;
				}
			}
			if (message.CompareMsgTypes(PassthroughMessageType.VMControl))
			{
				HandleVoiceMailControl(request);
			}
			else
			{
				Output("voicemail command " + message.ToString());
			}
		}

		private void StartWaveTransfer()
		{
			waveListener = new TcpListener(IPAddress.Parse(data.Address), data.PortNumberPrefix * 1000 + data.WavXferPort);
			waveListener.Start();
			StartThread(WaveAcceptLoop);
			Output("wave transfer port " + (data.PortNumberPrefix * 1000 + data.WavXferPort) + ", call log and voice mail to add-in port "
				+ (data.PortNumberPrefix * 1000 + data.AddInPort));
		}

		private void StopWaveTransfer()
		{
			if (waveListener != null)
			{
				waveListener.Stop();
			}
			lock (data)
			{
				foreach (Playback playback in playbacks.Values)
				{
					if (playback.EndTimer != null)
					{
						playback.EndTimer.Dispose();
					}
				}
				playbacks.Clear();
				foreach (Timer timer in noAnswerTimers.Values)
				{
					timer.Dispose();
				}
				noAnswerTimers.Clear();
			}
		}

		#region Mailbox and calls

		/// <summary>A caller leaves a message in the extension's mailbox; null for an unknown extension.</summary>
		public StandInVoiceMail LeaveMessage(string extensionNumber, string ani, string caller, int seconds)
		{
			lock (data)
			{
				if (data.FindExtension(extensionNumber) == null)
				{
					return null;
				}
				StandInVoiceMail message = new StandInVoiceMail();
				message.Extension = extensionNumber;
				message.Id = (data.NextVoiceMailId++).ToString();
				message.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				message.Seconds = Math.Max(1, seconds);
				message.Ani = ani;
				// the voice-mail list needs a caller's name: a station's own, or UNKNOWN for an outside caller without one
				StandInExtension from = data.FindExtension(ani);
				message.Caller = caller != "" ? caller : from != null ? from.Name : "UNKNOWN";
				data.VoiceMails.Add(message);
				Output("message " + message.Id + " from " + ani + " (" + message.Seconds + " s) left for " + extensionNumber);
				return message;
			}
		}

		/// <summary>
		/// A call of the extension has ended: its call-log record goes to the service registered for the
		/// extension. callType is the KSU_CTYPE, Inbound, Outbound or Transfer; a call not connected is missed.
		/// </summary>
		public void CallEnded(StandInExtension extension, string number, string caller, string callType, bool connected, TimeSpan duration)
		{
			string endPoint;
			lock (data)
			{
				endPoint = extension.EndPoint;
			}
			if (string.IsNullOrEmpty(endPoint))
			{
				Output("call log of " + extension.Number + " not sent: no end point registered");
				return;
			}
			VspMessage record = NewAddInMessage("VSP", (int)(connected ? LorritorMessageTypes.EndConnected : LorritorMessageTypes.EndCalled), extension.Number);
			record.AddMessagePair("TIMESTAMP", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			record.AddMessagePair("DURATION", Duration(duration));
			record.AddMessagePair("NUMBER", number);
			record.AddMessagePair("CALLER", caller);
			record.AddMessagePair("KSU_CTYPE", callType);
			SendAddIn(record, IPAddress.Parse(endPoint));
			Output("call log " + extension.Number + " " + callType + (connected ? " connected " : " missed ") + number + " " + Duration(duration));
		}

		/// <summary>
		/// After each change of an extension's calls (UpdateExtension in PhoneSystemStandIn.Calls.cs): a call
		/// that rang and went away unanswered is a missed call, a call that is no longer the extension's (not
		/// connected, in its conference or held by it) has ended; each is sent as its call-log record.
		/// </summary>
		private void UpdateCallLog(StandInExtension e)
		{
			lock (data)
			{
				UpdateCallLogLocked(e);
			}
		}

		private void UpdateCallLogLocked(StandInExtension e)
		{
			StandInParty ringing;
			callLogRinging.TryGetValue(e.Number, out ringing);
			List<CallLogCall> calls;
			if (!callLogCalls.TryGetValue(e.Number, out calls))
			{
				calls = new List<CallLogCall>();
				callLogCalls[e.Number] = calls;
			}

			foreach (CallLogCall call in calls.ToArray())
			{
				if (!IsCallOf(e, call.Party))
				{
					calls.Remove(call);
					CallEnded(e, call.Party.Number, call.Party.Name, call.CallType, true, DateTime.Now - call.Since);
				}
			}
			List<StandInParty> parties = new List<StandInParty>(e.Conference);
			if (e.Connected != null)
			{
				parties.Add(e.Connected);
			}
			foreach (StandInParty party in parties)
			{
				if (!calls.Exists(delegate(CallLogCall c) { return c.Party == party; }))
				{
					CallLogCall call = new CallLogCall();
					call.Party = party;
					call.Since = DateTime.Now;
					call.CallType = party == ringing ? "Inbound" : "Outbound";
					calls.Add(call);
				}
			}
			if (ringing != null && ringing != e.Ringing && !IsCallOf(e, ringing))
			{
				CallEnded(e, ringing.Number, ringing.Name, "Inbound", false, TimeSpan.Zero);
			}
			if (e.Ringing != null && e.Ringing != ringing && data.NoAnswerSeconds > 0)
			{
				StandInParty party = e.Ringing;
				Timer timer;
				if (noAnswerTimers.TryGetValue(e.Number, out timer))
				{
					timer.Dispose();
				}
				noAnswerTimers[e.Number] = new Timer(delegate(object state) { lock (data) { NoAnswer(e, party); } }, null, data.NoAnswerSeconds * 1000, Timeout.Infinite);
			}
			callLogRinging[e.Number] = e.Ringing;
		}

		// A call still ringing unanswered after NoAnswerSeconds goes to the extension's mailbox: the caller
		// leaves a message of NoAnswerMessageSeconds and hangs up (not for the operator console's calls, nor
		// with call forward on no answer).
		private void NoAnswer(StandInExtension e, StandInParty party)
		{
			if (e.Ringing != party || e.ForwardNoAnswer || FindOperatorCall(party) != null)
			{
				return;
			}
			TakeParty(party);
			LeaveMessage(e.Number, party.Number, party.Name, data.NoAnswerMessageSeconds);
			EndParty(party);
		}

		private bool IsCallOf(StandInExtension e, StandInParty party)
		{
			return e.Connected == party || e.Conference.Contains(party) || e.ConferenceHeld.Contains(party)
				|| data.Held.Exists(delegate(StandInHeldCall h) { return h.Party == party && h.Holder == e; });
		}

		/// <summary>
		/// Console lines: "voicemail ext number [seconds] [caller]" leaves a message (10 s unless given),
		/// "mailbox ext" lists the mailbox. False when the line is neither.
		/// </summary>
		public bool VoiceMailConsoleCommand(string[] words)
		{
			int seconds = 10;
			if (words[0] == "voicemail" && words.Length >= 3)
			{
				if ((words.Length > 3 && !int.TryParse(words[3], out seconds))
					|| LeaveMessage(words[1], words[2], words.Length > 4 ? string.Join(" ", words, 4, words.Length - 4) : "", seconds) == null)
				{
					Output("no such extension or seconds");
				}
			}
			else if (words[0] == "mailbox" && words.Length == 2)
			{
				lock (data)
				{
					foreach (StandInVoiceMail m in data.FindMailbox(words[1]))
					{
						Output(m.Id + " " + m.TimeStamp + " " + m.Seconds + " s from " + m.Ani + " " + m.Caller + " " + m.Status);
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		#endregion

		#region Voice-mail commands

		private void HandleVoiceMailControl(Request request)
		{
			string command = request.Message.GetMessageValue("CMD");
			string id = request.Message.GetMessageValue("VMID");
			string number = request.Extension.Number;
			Output("voice mail " + command + " " + id + " from " + number);
			lock (data)
			{
				VoiceMailReceived.Add((command + " " + id).Trim());
				if (command == "List")
				{
					SendVoiceMailList(number, request.From);
					return;
				}
				StandInVoiceMail message = data.FindVoiceMail(number, id);
				if (message == null)
				{
					Output("voice mail " + command + " for unknown message " + id + " of " + number);
					return;
				}

				Playback playback;
				playbacks.TryGetValue(number, out playback);
				bool playing = playback != null && playback.Message == message;
				switch (command)
				{
					case "Play":
						Play(number, message, playback, request.From);
						break;
					case "Pause":
						if (playing && !playback.Paused)
						{
							playback.Position = PlayPosition(playback);
							playback.Paused = true;
							playback.EndTimer.Dispose();
							playback.EndTimer = null;
							SendVoiceMailState(number, request.From, LorritorCPState.Paused, id);
						}
						break;
					case "Stop":
						if (playing)
						{
							EndPlay(number);
						}
						break;
					case "Rewind":
					case "FastFwd":
						if (playing)
						{
							Skip(number, playback, command == "Rewind" ? -data.SkipSeconds : data.SkipSeconds);
						}
						break;
					case "Delete":
						if (playing)
						{
							EndPlay(number);
						}
						if (message.Status != "Deleted")
						{
							message.StatusBeforeDelete = message.Status;
							message.Status = "Deleted";
						}
						SendVoiceMailState(number, request.From, LorritorCPState.Deleted, id);
						SendVoiceMailEvent(number, request.From, "DELETED", id);
						break;
					case "Purge":
						if (playing)
						{
							EndPlay(number);
						}
						data.VoiceMails.Remove(message);
						SendVoiceMailState(number, request.From, LorritorCPState.Purged, id);
						SendVoiceMailEvent(number, request.From, "PURGED", id);
						break;
					case "Undelete":
						if (message.Status == "Deleted")
						{
							message.Status = message.StatusBeforeDelete == "New" ? "New" : "Old";
						}
						SendVoiceMailState(number, request.From, LorritorCPState.Undeleted, id);
						SendVoiceMailEvent(number, request.From, message.Status == "New" ? "SAVEDASNEW" : "SAVED", id);
						break;
					case "Save":
						message.Status = "Old";
						SendVoiceMailState(number, request.From, LorritorCPState.Saved, id);
						SendVoiceMailEvent(number, request.From, "SAVED", id);
						break;
					case "Reply":
						Reply(request.Extension, message, request.From);
						break;
					case "Callback":
						Callback(request.Extension, message, request.From);
						break;
					default:
						Output("voice mail command " + command + " not known");
						break;
				}
			}
		}

		private void SendVoiceMailList(string number, IPAddress to)
		{
			List<StandInVoiceMail> mailbox = data.FindMailbox(number);
			if (mailbox.Count == 0)
			{
				VspMessage empty = NewAddInMessage("Juniper", (int)PassthroughMessageType.VMControl, number);
				empty.AddMessagePair("CMD", "List");
				empty.AddMessagePair("COUNT", "0");
				SendAddIn(empty, to);
			}
			foreach (StandInVoiceMail m in mailbox)
			{
				VspMessage row = NewAddInMessage("Juniper", (int)PassthroughMessageType.VMControl, number);
				row.AddMessagePair("CMD", "List");
				row.AddMessagePair("COUNT", mailbox.Count.ToString());
				row.AddMessagePair("VM_MSG_ID", m.Id);
				row.AddMessagePair("TIMESTAMP", m.TimeStamp);
				row.AddMessagePair("DURATION", Duration(TimeSpan.FromSeconds(m.Seconds)));
				row.AddMessagePair("ANI", m.Ani);
				row.AddMessagePair("CALLER", m.Caller);
				row.AddMessagePair("KSU_MTYPE", m.Type);
				row.AddMessagePair("STATUS", m.Status);
				SendAddIn(row, to);
			}
		}

		// Play starts the message, or goes on where a pause left it; another message playing ends first.
		private void Play(string number, StandInVoiceMail message, Playback playback, IPAddress to)
		{
			if (playback == null || playback.Message != message || !playback.Paused)
			{
				if (playback != null)
				{
					EndPlay(number);
				}
				playback = new Playback();
				playback.Message = message;
				playback.To = to;
				playbacks[number] = playback;
				SendVoiceMailEvent(number, to, "PLAYED", message.Id);
			}
			playback.Paused = false;
			playback.Started = DateTime.Now;
			ScheduleEndOfPlay(number, playback);
			SendVoiceMailState(number, to, LorritorCPState.BeginPlay, message.Id);
		}

		private static double PlayPosition(Playback playback)
		{
			return playback.Paused ? playback.Position : playback.Position + (DateTime.Now - playback.Started).TotalSeconds;
		}

		private void ScheduleEndOfPlay(string number, Playback playback)
		{
			if (playback.EndTimer != null)
			{
				playback.EndTimer.Dispose();
			}
			int left = (int)(Math.Max(0, playback.Message.Seconds - playback.Position) * 1000);
			playback.EndTimer = new Timer(delegate(object state)
			{
				lock (data)
				{
					Playback current;
					if (playbacks.TryGetValue(number, out current) && current == playback)
					{
						EndPlay(number);
					}
				}
			}, null, left, Timeout.Infinite);
		}

		private void Skip(string number, Playback playback, double seconds)
		{
			double position = Math.Max(0, PlayPosition(playback) + seconds);
			if (position >= playback.Message.Seconds)
			{
				EndPlay(number);
				return;
			}
			playback.Position = position;
			playback.Started = DateTime.Now;
			if (!playback.Paused)
			{
				ScheduleEndOfPlay(number, playback);
			}
			Output("message " + playback.Message.Id + " of " + number + " at " + (int)position + " s");
		}

		private void EndPlay(string number)
		{
			Playback playback = playbacks[number];
			if (playback.EndTimer != null)
			{
				playback.EndTimer.Dispose();
			}
			playbacks.Remove(number);
			SendVoiceMailState(number, playback.To, LorritorCPState.EndPlay, playback.Message.Id);
			SendVoiceMailEvent(number, playback.To, "ENDOFPLAY", playback.Message.Id);
		}

		// Reply records a message of ReplySeconds into the caller's mailbox, when the caller is an extension here.
		private void Reply(StandInExtension extension, StandInVoiceMail message, IPAddress to)
		{
			SendVoiceMailState(extension.Number, to, LorritorCPState.Replying, message.Id);
			StartThread(delegate()
			{
				Thread.Sleep(data.ReplySeconds * 1000);
				LeaveMessage(message.Ani, extension.Number, extension.Name, data.ReplySeconds);
				SendVoiceMailState(extension.Number, to, LorritorCPState.EndReplying, message.Id);
			});
		}

		// Callback calls the caller (ANI) from the extension: a connected outbound call of CallbackSeconds.
		private void Callback(StandInExtension extension, StandInVoiceMail message, IPAddress to)
		{
			SendVoiceMailState(extension.Number, to, LorritorCPState.Calling, message.Id);
			StartThread(delegate()
			{
				Thread.Sleep(data.CallbackSeconds * 1000);
				SendVoiceMailState(extension.Number, to, LorritorCPState.EndCalling, message.Id);
				CallEnded(extension, message.Ani, message.Caller, "Outbound", true, TimeSpan.FromSeconds(data.CallbackSeconds));
			});
		}

		private void SendVoiceMailState(string number, IPAddress to, LorritorCPState state, string id)
		{
			VspMessage message = NewAddInMessage("Juniper", (int)PassthroughMessageType.CpState, number);
			message.AddMessagePair("STATE", ((int)state).ToString());
			message.AddMessagePair("VM_MSG_ID", id);
			SendAddIn(message, to);
			Output("voice mail " + number + " message " + id + " " + state);
		}

		private void SendVoiceMailEvent(string number, IPAddress to, string cpEvent, string id)
		{
			VspMessage message = NewAddInMessage("Juniper", (int)PassthroughMessageType.CpEvent, number);
			message.AddMessagePair("EVENT", cpEvent);
			message.AddMessagePair("VM_MSG_ID", id);
			SendAddIn(message, to);
		}

		// MSG_BEG / MSG_END with the frame given, MSG_TYP and EXT; no 5-byte header.
		private static VspMessage NewAddInMessage(string frame, int msgTyp, string number)
		{
			VspMessage message = new VspMessage(VspMsgType.MpxVmcService);
			message.IncludeHeader = false;
			message.AddMessagePair("MSG_BEG", frame);
			message.AddMessagePair("MSG_END", frame);
			message.AddMessagePair("MSG_TYP", msgTyp.ToString());
			message.AddMessagePair("EXT", number);
			return message;
		}

		private void SendAddIn(VspMessage message, IPAddress to)
		{
			byte[] bytes = message.GetBinaryMessage("", "", "", "");
			sender.Send(bytes, bytes.Length, new IPEndPoint(to, data.PortNumberPrefix * 1000 + data.AddInPort));
		}

		private static string Duration(TimeSpan duration)
		{
			return duration.ToString(@"hh\:mm\:ss");
		}

		#endregion

		#region Wave transfer

		private void WaveAcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = waveListener.AcceptTcpClient();
				}
				catch (Exception)
				{
					break;
				}
				StartThread(delegate() { ReadWaveConnection(client); });
			}
		}

		// The service keeps the connection for the whole download and writes one message after another,
		// each ending with MSG_END\0WAV\0: each is handled when it is complete.
		private void ReadWaveConnection(TcpClient client)
		{
			WaveSession session = null;
			try
			{
				IPAddress from = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
				List<byte> pending = new List<byte>();
				using (NetworkStream stream = client.GetStream())
				{
					byte[] buffer = new byte[4096];
					int count;
					while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						for (int i = 0; i < count; i++)
						{
							pending.Add(buffer[i]);
						}
						int end;
						while ((end = IndexOf(pending, WaveMessageEnd)) >= 0)
						{
							byte[] bytes = pending.GetRange(0, end + WaveMessageEnd.Length).ToArray();
							pending.RemoveRange(0, end + WaveMessageEnd.Length);
							session = HandleWave(Parse(bytes), from, session);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Output("wave transfer connection error - " + ex.Message);
			}
			client.Close();
		}

		private static int IndexOf(List<byte> bytes, byte[] pattern)
		{
			for (int i = 0; i + pattern.Length <= bytes.Count; i++)
			{
				int j = 0;
				while (j < pattern.Length && bytes[i + j] == pattern[j])
				{
					j++;
				}
				if (j == pattern.Length)
				{
					return i;
				}
			}
			return -1;
		}

		// GetWavHdr starts a download (answered with the header or WavXferError), GetWavBlock asks for one
		// block, WavXferComplete and WavXferCancel end it.
		private WaveSession HandleWave(VspMessage message, IPAddress from, WaveSession session)
		{
			string msgTyp = message.GetMessageValue("MSG_TYP");
			string id = message.GetMessageValue("VM_MSG_ID");
			string block = message.GetMessageValue("BLOCK");
			int type;
			int.TryParse(msgTyp, out type);
			IPEndPoint to = new IPEndPoint(from, data.PortNumberPrefix * 1000 + data.WavXferListenPort);

			StandInVoiceMail voiceMail = null;
			lock (data)
			{
				VoiceMailReceived.Add(((PassthroughMessageType)type).ToString() + " " + id + (type == (int)PassthroughMessageType.GetWavBlock ? " " + block : ""));
				StandInExtension extension = data.FindExtension(message.GetMessageValue("EXT"));
				if (extension != null && ExtensionSettings.DecodePassword(message.GetMessageValue("PW")) == extension.Password)
				{
					voiceMail = data.FindVoiceMail(extension.Number, id);
				}
			}

			switch ((PassthroughMessageType)type)
			{
				case PassthroughMessageType.GetWavHdr:
					VspMessage header = new VspMessage(VspMsgType.WaveHdr);
					header.AddMessagePair("MSG_BEG", "WAV");
					header.AddMessagePair("MSG_END", "WAV");
					header.AddMessagePair("VM_MSG_ID", id);
					if (voiceMail == null)
					{
						header.AddMessagePair("MSG_TYP", ((int)PassthroughMessageType.WavXferError).ToString());
						session = null;
						Output("wave transfer of unknown message " + id);
					}
					else
					{
						session = new WaveSession();
						session.Id = Interlocked.Increment(ref lastWaveSession);
						session.Wave = MakeWave(voiceMail.Seconds);
						session.Blocks = (session.Wave.Length + data.WaveBlockSize - 1) / data.WaveBlockSize;
						header.AddMessagePair("MSG_TYP", ((int)PassthroughMessageType.GetWavHdr).ToString());
						header.AddMessagePair("SESSION", session.Id.ToString());
						header.AddMessagePair("BLOCKS", session.Blocks.ToString());
						header.AddMessagePair("BLOCK_SIZE", data.WaveBlockSize.ToString());
						Output("wave transfer of message " + id + ": session " + session.Id + ", " + session.Blocks + " blocks");
					}
					byte[] bytes = header.GetBinaryMessage("", "", "", "");
					sender.Send(bytes, bytes.Length, to);
					break;
				case PassthroughMessageType.GetWavBlock:
					int number;
					if (session != null && message.GetMessageValue("SESSION") == session.Id.ToString()
						&& int.TryParse(block, out number) && number >= 1 && number <= session.Blocks)
					{
						Thread.Sleep(data.WaveBlockDelayMilliseconds);
						int offset = (number - 1) * data.WaveBlockSize;
						int length = Math.Min(data.WaveBlockSize, session.Wave.Length - offset);
						byte[] packet = new byte[7 + length];
						packet[4] = (byte)VspMsgType.WaveBlock;
						packet[5] = (byte)(number >> 8);
						packet[6] = (byte)number;
						Array.Copy(session.Wave, offset, packet, 7, length);
						sender.Send(packet, packet.Length, to);
					}
					else
					{
						Output("wave block " + block + " not in the session");
					}
					break;
				case PassthroughMessageType.WavXferComplete:
				case PassthroughMessageType.WavXferCancel:
					Output("wave transfer of message " + id + " " + (type == (int)PassthroughMessageType.WavXferComplete ? "complete" : "cancelled"));
					session = null;
					break;
				default:
					Output("unhandled wave transfer " + message.ToString());
					break;
			}
			return session;
		}

		/// <summary>The message's recording: a 440 Hz tone as an 8 kHz, 8-bit mono PCM wave file.</summary>
		public static byte[] MakeWave(int seconds)
		{
			int samples = 8000 * seconds;
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(Encoding.ASCII.GetBytes("RIFF"));
			writer.Write(36 + samples);
			writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			writer.Write(16);
			writer.Write((short)1);		// PCM
			writer.Write((short)1);		// mono
			writer.Write(8000);			// samples per second
			writer.Write(8000);			// bytes per second
			writer.Write((short)1);		// block align
			writer.Write((short)8);		// bits per sample
			writer.Write(Encoding.ASCII.GetBytes("data"));
			writer.Write(samples);
			for (int i = 0; i < samples; i++)
			{
				writer.Write((byte)(128 + 60 * Math.Sin(2 * Math.PI * 440 * i / 8000)));
			}
			writer.Flush();
			return stream.ToArray();
		}

		#endregion
	}
}

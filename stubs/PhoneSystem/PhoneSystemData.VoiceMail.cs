// The voice-mail part of the phone-system stand-in's state (see PhoneSystemStandIn.VoiceMail.cs): the
// ports of the service's add-in and wave transfer sockets, the pace of a wave download, and the
// messages in the extensions' mailboxes.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemData
	{
		// offsets of the ports (port = prefix * 1000 + offset): the service's add-in port (UDP, call log
		// and voice-mail events), the switch's wave transfer port (TCP) and the service's wave listen port (UDP)
		public int AddInPort = 90;
		public int WavXferPort = 6;
		public int WavXferListenPort = 92;

		// a wave download: bytes per block (the service reads datagrams of 2048 bytes at most) and the
		// time the switch takes for each block
		public int WaveBlockSize = 1024;
		public int WaveBlockDelayMilliseconds = 50;

		// how long a voice-mail reply is recorded and a voice-mail callback lasts, and how far rewind and
		// fast forward move the playback
		public int ReplySeconds = 3;
		public int CallbackSeconds = 3;
		public int SkipSeconds = 5;

		// a call ringing unanswered this long goes to voice mail (0: never), where the caller leaves a
		// message this long
		public int NoAnswerSeconds = 20;
		public int NoAnswerMessageSeconds = 10;

		public int NextVoiceMailId = 1;
		public List<StandInVoiceMail> VoiceMails = new List<StandInVoiceMail>();

		public List<StandInVoiceMail> FindMailbox(string extension)
		{
			return VoiceMails.FindAll(delegate(StandInVoiceMail m) { return m.Extension == extension; });
		}

		public StandInVoiceMail FindVoiceMail(string extension, string id)
		{
			return VoiceMails.Find(delegate(StandInVoiceMail m) { return m.Extension == extension && m.Id == id; });
		}
	}

	/// <summary>One message in an extension's mailbox; Status is New, Old or Deleted.</summary>
	public class StandInVoiceMail
	{
		[XmlAttribute] public string Extension = "";
		[XmlAttribute] public string Id = "";
		[XmlAttribute] public string TimeStamp = "";
		[XmlAttribute] public int Seconds = 0;
		[XmlAttribute] public string Ani = "";
		[XmlAttribute] public string Caller = "";
		[XmlAttribute] public string Type = "Voice";
		[XmlAttribute] public string Status = "New";
		// the status a deleted message is restored to
		[XmlAttribute] public string StatusBeforeDelete = "";
	}
}

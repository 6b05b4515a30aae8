// The instant-messaging state of the phone-system stand-in (see PhoneSystemStandIn.InstantMessaging.cs):
// the port it takes the service's instant messages on, each extension's picture, and at run time the
// extensions each one has exchanged messages with and the presence last sent to them.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Stubs.PhoneSystem
{
	public partial class PhoneSystemData
	{
		// the service's ImPort (ExtensionSettings, 59096, which has no prefix of its own): prefix * 1000 + ImPort
		// here, so the default prefix 59 gives 59096
		public int ImPort = 96;

		// a picture is sent in PHOTO segments of at most this many characters (the service reads 2048-byte datagrams)
		public int PhotoSegmentCharacters = 1024;
	}

	public partial class StandInExtension
	{
		// the extension's picture for picture queries: an image file (PNG, JPEG...); none if empty
		[XmlAttribute] public string Picture = "";

		// run-time state: the extensions this one has exchanged instant messages with, which hear of
		// its presence when it changes, and the presence last sent
		[XmlIgnore] public List<string> ImContacts = new List<string>();
		[XmlIgnore] public LorritorInstantMessagingContactState ImStateSent = LorritorInstantMessagingContactState.Unknown;
	}
}

/*
 * Tests VspMessage in its text and binary forms. A '|'-delimited body is parsed, validated, edited
 * through message pairs and a separate parameter list, merged, combined and cloned, and sent round
 * trip through the plain binary and the MPX-framed wire forms. Most tests build their message with
 * the Parse helper and then compare the GetMessageContent text, which in every expectation here
 * ends with a trailing separator.
 */
using System.Linq;
using Lorritor.CoreServices.ElroZo.Tapi;
using Xunit;

namespace Lorritor.Tests
{
	public class VspMessageTests
	{
		/// <summary>
		/// Fixes the Passthrough type and the '|' delimiter so that each test only has to state the
		/// body text.
		/// </summary>
		private static VspMessage Parse(string body)
		{
			VspMessage msg = new VspMessage();
			msg.ParseMessage(VspMsgType.Passthrough, body, '|');
			return msg;
		}

		[Fact]
		public void BinaryMessageParsesBackWithHeaderTypeAndPlaceholders()
		{
			// [EXT] and [PWD] are placeholders; the round trip below expects them to be filled
			// from the first two GetBinaryMessage arguments.
			VspMessage msg = Parse("MSG_BEG|VSP|MSG_TYP|102|EXT|[EXT]|PW|[PWD]|MSG_END|VSP|");
			// The header bytes are set after parsing, and the first five output bytes must be
			// these four header bytes followed by the type byte.
			msg.VspMessageHeader.byte1 = 127;
			msg.VspMessageHeader.byte4 = 1;

			byte[] bytes = msg.GetBinaryMessage("100", "1234", "", "");

			Assert.Equal(new byte[] { 127, 0, 0, 1, (byte)VspMsgType.Passthrough }, bytes.Take(5).ToArray());
			Assert.Equal(0, bytes[bytes.Length - 1]); // '|' goes on the wire as 0
			VspMessage back = new VspMessage(bytes);
			Assert.True(back.IsValidMessage());
			Assert.Equal(VspMsgType.Passthrough, back.VspMsgType);
			Assert.Equal(127, back.VspMessageHeader.byte1);
			Assert.Equal("100", back.GetMessageValue("EXT"));
			Assert.Equal("1234", back.GetMessageValue("PW"));

			msg.VspMessageHeader.byte1 = 10; // a 10.x address: its first byte is '\n', kept
			Assert.Equal(new byte[] { 10, 0, 0, 1, (byte)VspMsgType.Passthrough }, msg.GetBinaryMessage("100", "1234", "", "").Take(5).ToArray());
		}

		[Fact]
		public void StringConstructorSkipsHeaderExceptForMpxVmcService()
		{
			// The five leading control characters are the header bytes 1 to 4 and a type byte, and
			// byte4 reads back as 4. So for Passthrough text the string constructor takes a header
			// from the front.
			VspMessage vsp = new VspMessage(VspMsgType.Passthrough, "\u0001\u0002\u0003\u0004\u0001MSG_BEG|VSP|A|1|MSG_END|VSP|", '|');
			// MpxVmcService text has no header, so byte1 stays 0 while the body still parses.
			VspMessage vmc = new VspMessage(VspMsgType.MpxVmcService, "MSG_BEG|VSP|A|1|MSG_END|VSP|", '|');

			Assert.Equal(4, vsp.VspMessageHeader.byte4);
			Assert.Equal("1", vsp.GetMessageValue("A"));
			Assert.Equal(0, vmc.VspMessageHeader.byte1);
			Assert.Equal("1", vmc.GetMessageValue("A"));
		}

		[Fact]
		public void ParseTrimsSkipsEmptyNamesAndLooksUpNamesOnly()
		{
			// Expected: names and values are trimmed, the pair with an empty name ('' then 'x') is
			// dropped, and the unpaired trailing 'odd' is discarded.
			VspMessage msg = Parse("MSG_BEG|VSP| A | 1 ||x|B|A|MSG_END|VSP|odd");

			Assert.True(msg.IsValidMessage());
			Assert.Equal("MSG_BEG|VSP|A|1|B|A|MSG_END|VSP|", msg.GetMessageContent('|'));
			// '1' occurs only as a value, so looking it up as a name gives the empty string.
			Assert.Equal("", msg.GetMessageValue("1"));
		}

		/// <summary>
		/// Each row needs MSG_BEG first, MSG_END last, a recognised tag after each marker, and at
		/// least one pair between them; the second row shows another accepted pair of tags.
		/// </summary>
		[Theory]
		[InlineData("MSG_BEG|VSP|A|1|MSG_END|VSP", true)]
		[InlineData("MSG_BEG|Juniper|A|1|MSG_END|WAV", true)]
		[InlineData("MSG_BEG|VSP|MSG_END|VSP", false)]
		[InlineData("MSG_BEG|XYZ|A|1|MSG_END|VSP", false)]
		[InlineData("MSG_BEG|VSP|A|1|MSG_END|XYZ", false)]
		[InlineData("MSG_BEG|VSP|A|1|B|2", false)]
		public void IsValidMessageNeedsBeginAndEndPairs(string body, bool valid)
		{
			Assert.Equal(valid, Parse(body).IsValidMessage());
		}

		[Fact]
		public void AddedPairsGoBeforeMsgEnd()
		{
			// A|1 sits after MSG_END in the body, but the expected content moves it, and the added
			// B|2, before MSG_END.
			VspMessage msg = Parse("MSG_BEG|VSP|MSG_END|VSP|A|1");

			msg.AddMessagePair("B", "2");

			Assert.Equal("MSG_BEG|VSP|A|1|B|2|MSG_END|VSP|", msg.GetMessageContent('|'));
		}

		[Fact]
		public void FormattedMessageInsertsParametersBeforeMsgEnd()
		{
			VspMessage msg = Parse("MSG_BEG|VSP|A|1|MSG_END|VSP");
			msg.IncludeHeader = false;
			msg.AppendParameters(new[] { "IP", "[LOCALIP]", "odd" }, true); // odd count: ignored
			msg.AppendParameters(new[] { "IP", "[LOCALIP]" }, false);

			Assert.Equal("MSG_BEG|VSP|A|1|IP|127.0.0.1|MSG_END|VSP|", msg.GetFormattedMessage('|', "", "", "", "127.0.0.1"));
			Assert.Equal("", msg.GetMessageValue("IP"));
		}

		[Fact]
		public void MergeParametersSetsExistingAndInsertsNewBeforeMsgEnd()
		{
			VspMessage msg = Parse("MSG_BEG|VSP|A|1|MSG_END|VSP");
			// A already exists and B does not. Merging should overwrite A in place, insert B
			// before MSG_END and leave the parameter list empty, so A's parameter then reads "".
			msg.AppendParameters(new[] { "A", "2", "B", "3" }, true);

			msg.MergeParameters();

			Assert.Equal("MSG_BEG|VSP|A|2|B|3|MSG_END|VSP|", msg.GetMessageContent('|'));
			Assert.Equal("", msg.GetParameterValue("A"));
		}

		[Fact]
		public void MergeParametersAnyOrderAppendsAfterMsgEnd()
		{
			VspMessage msg = Parse("MSG_BEG|VSP|A|1|MSG_END|VSP");
			msg.AppendParameters(new[] { "B", "3" }, true);

			// The new pair lands after MSG_END, so the strict check fails while the any-order
			// check passes.
			msg.MergeParametersAnyOrder();

			Assert.Equal("MSG_BEG|VSP|A|1|MSG_END|VSP|B|3|", msg.GetMessageContent('|'));
			Assert.False(msg.IsValidMessage());
			Assert.True(msg.IsValidMessageAnyOrder());
		}

		[Fact]
		public void CombineMessagesConcatenatesListedNamesAndMergesTheRest()
		{
			VspMessage first = Parse("MSG_BEG|VSP|CONF_ST|~a~b~|STATUS|1|MSG_END|VSP");
			VspMessage next = Parse("MSG_BEG|VSP|CONF_ST|~c~|STATUS|4|NEW|x|MSG_END|VSP");

			// Listed names match regardless of case. Their values are joined, so '~a~b~' and '~c~'
			// give '~a~b~c~' without doubling the shared '~'. STATUS takes the later 4, and NEW is
			// added.
			Assert.True(first.CombineMessages(next, new[] { "conf_st" }));

			Assert.Equal("MSG_BEG|VSP|CONF_ST|~a~b~c~|STATUS|4|NEW|x|MSG_END|VSP|", first.GetMessageContent('|'));
			// A body without begin and end markers cannot be combined, so the call returns false.
			Assert.False(first.CombineMessages(Parse("A|1|B|2|C|3"), null));
		}

		[Fact]
		public void CloneCopiesListsIndependently()
		{
			VspMessage msg = Parse("MSG_BEG|VSP|A|1|MSG_END|VSP");
			msg.AppendParameters(new[] { "P", "1" }, true);

			// Clone must copy both the pair list and the parameter list, so the edits to the copy
			// leave A and P at 1 in the original.
			VspMessage copy = (VspMessage)msg.Clone();
			copy.SetMessageValue("A", "2");
			copy.SetParameterValue("P", "2");

			Assert.Equal("1", msg.GetMessageValue("A"));
			Assert.Equal("1", msg.GetParameterValue("P"));
			Assert.Equal("2", copy.GetMessageValue("A"));
		}

		/// <summary>
		/// A body without EXT passes, an EXT that differs from "200" fails, and a body without
		/// MSG_END fails.
		/// </summary>
		[Theory]
		[InlineData("MSG_BEG|VSP|A|1|MSG_END|VSP", true)]
		[InlineData("MSG_BEG|VSP|EXT|100|MSG_END|VSP", false)]
		[InlineData("MSG_BEG|VSP|A|1", false)]
		public void IsValidMessageForExtensionWithoutMatchingExt(string body, bool valid)
		{
			// A matching EXT resolves the host name (Dns), so only the other paths are taken here.
			Assert.Equal(valid, Parse(body).IsValidMessage("200", true));
		}

		[Fact]
		public void CompareMsgTypesMatchesTheWireNumber()
		{
			// MSG_TYP 102 must match VspStartResponse; the static overload also accepts a null
			// message and returns false for it.
			VspMessage msg = Parse("MSG_BEG|VSP|MSG_TYP|102|MSG_END|VSP");

			Assert.True(msg.CompareMsgTypes(PassthroughMessageType.VspStartResponse));
			Assert.False(VspMessage.CompareMsgTypes(msg, PassthroughMessageType.DateTimeResponse));
			Assert.False(VspMessage.CompareMsgTypes(null, PassthroughMessageType.VspStartResponse));
		}

		[Theory]
		[InlineData("INFO", true)]
		[InlineData("QPHOTO", true)]
		[InlineData("PHOTO", true)]
		[InlineData("QUERY", true)]
		[InlineData("INVITE", true)]
		[InlineData("REPLY", true)]
		[InlineData("MSG", true)]
		[InlineData("102", false)]
		public void IsInstantMessagingTypeByMsgTyp(string type, bool expected)
		{
			// The named MSG_TYP values count as instant messaging, and a numeric type such as 102
			// does not.
			Assert.Equal(expected, Parse("MSG_BEG|VSP|MSG_TYP|" + type + "|MSG_END|VSP").IsInstantMessagingType());
		}

		[Fact]
		public void MpxBinaryMessageFramesTheVspMessage()
		{
			VspMessage msg = Parse("MSG_BEG|VSP|EXT|[EXT]|MSG_END|VSP");
			// The unframed bytes, built from the same extension and address, are what the frame
			// must carry after its 20-byte header.
			byte[] inner = msg.GetBinaryMessage("100", "", "", "127.0.0.1");

			byte[] frame = msg.GetMpxBinaryMessage(7, 9, 20, MpxServiceType.VSP, "100", "300", "", "", "127.0.0.1");

			Assert.Equal(inner.Length + 20, frame.Length);
			Assert.Equal(new byte[] { 0, 7, 0, 20, 0xAB, 0xCD, 0, 9, 127, 0, 0, 1, 0, 20, 1, 44, 0, 4 }, frame.Take(18).ToArray());
			// Bytes 18 and 19 hold the inner length, high byte first.
			Assert.Equal(inner.Length, (frame[18] << 8) + frame[19]);

			MpxServiceType service;
			Assert.Equal(inner, VspMessage.GetMessageFromMpxBinaryMessage(frame, out service));
			Assert.Equal(MpxServiceType.VSP, service);

			VspMessage back = new VspMessage();
			// Returns the service number and loads the inner message, so EXT becomes readable
			// again.
			Assert.Equal((ushort)MpxServiceType.VSP, back.SetMpxBinaryMessage(frame));
			Assert.Equal("100", back.GetMessageValue("EXT"));
		}

		[Fact]
		public void ShortMpxFrameGivesDefaults()
		{
			MpxServiceType service;

			// A frame holding only 20 zero bytes gives the single byte 0xff and the Unknown
			// service.
			Assert.Equal(new byte[] { 0xff }, VspMessage.GetMessageFromMpxBinaryMessage(new byte[20], out service));
			Assert.Equal(MpxServiceType.Unknown, service);
			Assert.Equal(0, new VspMessage().SetMpxBinaryMessage(new byte[20]));
			Assert.Equal(0, new VspMessage().SetMpxBinaryMessage(new byte[22])); // too short for the header it reads (bytes 20 to 23)
		}

		[Theory]
		[InlineData(" a~b ", '~', '|', "a|b")]
		[InlineData(" a~b ", '\0', '|', "a~b")]
		public void PreProcessMessageReplacesOnlyWithBothCharsAndTrims(string message, char prev, char replace, string expected)
		{
			// Characters are replaced only when the previous char is non-null, and trimming
			// happens in both rows.
			Assert.Equal(expected, VspMessage.PreProcessMessage(message, prev, replace));
		}
	}
}

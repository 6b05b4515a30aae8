/*
 * Each test wraps a '|'-separated body in the VSP frame, parses it as a Passthrough message and
 * builds a SystemConfig from it. Message type 102 is the one that fills the configuration. Type
 * 216, an Unknown message type or a null message leave every default, including a null
 * NumberingPlan. The tests cover the plain fields, malformed values, the older FEATURES/DSS keys,
 * system and phone type codes, VIP and soft-phone setup from IPCONF, and the numbering plan each
 * system class gets.
 */
using Lorritor.CoreServices.ElroZo.Tapi;
using Xunit;

namespace Lorritor.Tests
{
	public class SystemConfigTests
	{
		/// <summary>
		/// The body is concatenated straight in front of MSG_END, so every body passed here ends
		/// with its own '|' separator.
		/// </summary>
		private static VspMessage Message(string msgType, string body)
		{
			VspMessage msg = new VspMessage();
			msg.ParseMessage(VspMsgType.Passthrough, "MSG_BEG|VSP|MSG_TYP|" + msgType + "|" + body + "MSG_END|VSP|", '|');
			return msg;
		}

		private static SystemConfig Start(string body)
		{
			// Type 102 is the only message type these tests expect SystemConfig to read;
			// OtherMessagesLeaveDefaults shows the rest.
			return new SystemConfig(Message("102", body));
		}

		[Fact]
		public void StartResponseIsParsed()
		{
			// PW is sent in the form ExtensionSettings.EncodePassword produces and reads back as
			// 1234; a raw 1234 reads as 0 in the next test.
			SystemConfig config = Start("SYS_TYP|LORRITOR-100|NSP_IP|127.0.0.1|EXT|100|PW|" + ExtensionSettings.EncodePassword("1234")
				+ "|UNIFIED_MSG|TRUE|PRIVACY|TRUE|FEAT|TFTFT|DB_OWNER|100|");

			Assert.Equal(LorritorSystemType.Lorritor100, config.SystemType);
			Assert.Equal("127.0.0.1", config.NspIpAddress);
			Assert.Equal(100, config.Extension);
			Assert.Equal(1234, config.Password);
			Assert.True(config.UnifiedMessaging);
			Assert.True(config.Privacy);
			// DB_OWNER equal to EXT (both "100") makes this extension the database owner.
			Assert.True(config.IsDatabaseOwner);
			// FEAT positions: presence, DSS1, DSS2, trunk-to-trunk, cordless
			Assert.Equal(new[] { true, false, true, false, true },
				new[] { config.HasPresenceManagement, config.Dss1, config.Dss2, config.TrunkToTrunk, config.AssocCordlessPhone });
			// With no VIP7_TYP or IPCONF keys there is no PC phone and no VIP type.
			Assert.False(config.PcPhone);
			Assert.Equal(VipTypes.None, config.VipType);
		}

		[Fact]
		public void BadValuesGiveZerosAndOwnerIsComparedAsText()
		{
			// EXT "0100" is read as the number 100, yet DB_OWNER "100" does not match it, so
			// ownership compares the raw texts. An unencoded PW gives 0, and the two-letter FEAT
			// sets only the first two flags (presence F, DSS1 T), leaving DSS2 false.
			SystemConfig config = Start("EXT|0100|PW|1234|DB_OWNER|100|FEAT|FT|");

			Assert.Equal(100, config.Extension);
			Assert.Equal(0, config.Password);
			Assert.False(config.IsDatabaseOwner);
			Assert.False(config.HasPresenceManagement);
			Assert.True(config.Dss1);
			Assert.False(config.Dss2);
		}

		[Fact]
		public void OldFormatReadsFeaturesAndDss()
		{
			// The older FEATURES and DSS keys are still read: the first FEATURES letter T sets
			// presence management and DSS T sets DSS1.
			SystemConfig config = Start("FEATURES|TF|DSS|T|");

			Assert.True(config.HasPresenceManagement);
			Assert.True(config.Dss1);
		}

		/// <summary>
		/// Only LORRITOR-50L counts as lite. Every type but the two 50 models counts as comm-server
		/// class, including Unknown from the unrecognised LORRITOR-5.
		/// </summary>
		[Theory]
		[InlineData("LORRITOR-50", LorritorSystemType.Lorritor50, false, false)]
		[InlineData("LORRITOR-50L", LorritorSystemType.Lorritor50L, false, true)]
		[InlineData("LORRITOR-100", LorritorSystemType.Lorritor100, true, false)]
		[InlineData("LORRITOR-200", LorritorSystemType.Lorritor200, true, false)]
		[InlineData("LORRITOR-600", LorritorSystemType.Lorritor600, true, false)]
		[InlineData("LORRITOR-1000", LorritorSystemType.Lorritor1000, true, false)]
		[InlineData("IP 900 Demo", LorritorSystemType.LorritorIPDemo, true, false)]
		[InlineData("IP Server 900", LorritorSystemType.LorritorIP900Server, true, false)]
		[InlineData("LORRITOR-5", LorritorSystemType.Unknown, true, false)]
		public void SystemTypeAndClass(string sysTyp, LorritorSystemType expected, bool commServer, bool lite)
		{
			SystemConfig config = Start("SYS_TYP|" + sysTyp + "|");

			Assert.Equal(expected, config.SystemType);
			Assert.Equal(commServer, config.IsCommServerClass());
			Assert.Equal(lite, config.IsLiteClass());
		}

		/// <summary>
		/// Codes match as exact text: "024" is Unknown although "24" is the 24-key phone.
		/// </summary>
		[Theory]
		[InlineData("12", LorritorPhoneType.Phone12Keys)]
		[InlineData("24", LorritorPhoneType.Phone24Keys)]
		[InlineData("48", LorritorPhoneType.Phone48Keys)]
		[InlineData("49", LorritorPhoneType.Redbud)]
		[InlineData("50", LorritorPhoneType.Redwood)]
		[InlineData("51", LorritorPhoneType.RD1)]
		[InlineData("30", LorritorPhoneType.PhoneIP)]
		[InlineData("0", LorritorPhoneType.SipBluetooth)]
		[InlineData("2", LorritorPhoneType.RfidReader)]
		[InlineData("52", LorritorPhoneType.Phone36Keys)]
		[InlineData("024", LorritorPhoneType.Unknown)]
		public void PhoneTypeCode(string code, LorritorPhoneType expected)
		{
			Assert.Equal(expected, Start("PHN_TYP|" + code + "|").PhoneType);
		}

		/// <summary>
		/// VIP and SOFT both give Pro. An AGNT IPCONF with six '~' fields stays ACD_Agent, while a
		/// seventh field (300) turns it into SoftPhone with PcPhone set.
		/// </summary>
		[Theory]
		[InlineData("OPER", "", VipTypes.OperatorConsole)]
		[InlineData("SPVR", "", VipTypes.ACD_Supervisor)]
		[InlineData("AGNT", "", VipTypes.ACD_Agent)]
		[InlineData("VIP", "", VipTypes.Pro)]
		[InlineData("SOFT", "", VipTypes.Pro)]
		[InlineData("AGNT", "MAC~127.0.0.1~5000~127.0.0.1~127.0.0.1~5001", VipTypes.ACD_Agent)]
		[InlineData("AGNT", "MAC~127.0.0.1~5000~127.0.0.1~127.0.0.1~5001~300", VipTypes.SoftPhone)]
		public void VipTypeAndSoftPhoneConfiguration(string vipTyp, string ipconf, VipTypes expected)
		{
			SystemConfig config = Start("VIP7_TYP|" + vipTyp + "|IPCONF|" + ipconf + "|");

			Assert.Equal(expected, config.VipType);
			Assert.Equal(expected == VipTypes.SoftPhone, config.PcPhone);
			if (config.PcPhone)
			{
				// The seven IPCONF fields map in order to MAC, local address, source port, KSU
				// address, KSU public address, destination port and PC phone extension.
				Assert.Equal(new[] { "MAC", "127.0.0.1", "5000", "127.0.0.1", "127.0.0.1", "5001", "300" },
					new[] { config.PcMacAddress, config.LocalAddress, config.SourcePort, config.KsuAddress, config.KsuPublicAddress, config.DestPort, config.PcPhoneExtension });
			}
		}

		[Theory]
		[InlineData(VspMsgType.Passthrough, "216")]
		[InlineData(VspMsgType.Unknown, "102")]
		[InlineData(VspMsgType.Passthrough, null)]
		public void OtherMessagesLeaveDefaults(VspMsgType type, string msgType)
		{
			// The type is overwritten after parsing, so the Unknown case differs from a good start
			// response only in VspMsgType.
			VspMessage msg = msgType == null ? null : Message(msgType, "SYS_TYP|LORRITOR-50|");
			if (msg != null)
				msg.VspMsgType = type;

			SystemConfig config = new SystemConfig(msg);

			Assert.Equal(LorritorSystemType.Unknown, config.SystemType);
			Assert.Null(config.NumberingPlan);
		}

		[Fact]
		public void NumberingPlanOfAFullSystem()
		{
			// QA_FLX with one value leaves QaStart and QaEnd at 0, and an unreadable OH_FLX gives
			// Overhead 0, while the single BDMB_FLX value sets Broadcast. Feature codes land above
			// the FEAT_FLX start of 700, such as Headset 704 and Voicemail 719.
			NumberingPlan plan = Start("SYS_TYP|LORRITOR-600|EXT_FLX|100,199|DPT_FLX|20,29|FEAT_FLX|700,799|REM_FLX|8,9|QA_FLX|300|OH_FLX|x|BDMB_FLX|450|").NumberingPlan;

			Assert.Equal(new[] { 100, 199, 100 }, new[] { plan.ExtStart, plan.ExtEnd, plan.PlanStartCode });
			Assert.Equal(new[] { 0, 0, 0, 450 }, new[] { plan.QaStart, plan.QaEnd, plan.Overhead, plan.Broadcast });
			Assert.Equal(new[] { 700, 701, 704, 719, 727, 0 }, new[] { plan.ManualDayNight, plan.ServiceObserve, plan.Headset, plan.Voicemail, plan.LoopKey, plan.MissedCall });
			Assert.Equal(new[] { 702, 703, 726 }, new[] { plan.AcdAgentWrap, plan.AcdAdmin, plan.VideoAdaptor });
			Assert.Equal(new[] { 8100, 99999 }, new[] { plan.LorritorLinkStart, plan.LorritorLinkEnd });
			Assert.Equal(new[] { 520, 529, 70320, 70329 }, new[] { plan.AcdLogInOutStart, plan.AcdLogInOutEnd, plan.AcdAdminStart, plan.AcdAdminEnd });
			Assert.Equal(new[] { 0, 9 }, new[] { plan.PageStart, plan.PageEnd });
		}

		[Fact]
		public void NumberingPlanOfALiteSystemHasNoAcdOrLinkRanges()
		{
			// A lite system still gets extension, headset and remote-cabinet values, but its ACD
			// and link codes stay 0.
			NumberingPlan plan = Start("SYS_TYP|LORRITOR-50L|EXT_FLX|100,199|DPT_FLX|20,29|FEAT_FLX|700,799|REM_FLX|8,9|").NumberingPlan;

			Assert.Equal(new[] { 100, 704, 8, 9 }, new[] { plan.ExtStart, plan.Headset, plan.RemoteCabinetStart, plan.RemoteCabinetEnd });
			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { plan.AcdAdmin, plan.AcdLogInOutStart, plan.AcdAdminStart, plan.LorritorLinkStart });
		}

		[Fact]
		public void NumberingPlanOfAnUnknownSystemStaysZero()
		{
			// An unrecognised system type still yields a NumberingPlan, but every value stays 0
			// even when EXT_FLX is given.
			NumberingPlan plan = Start("SYS_TYP|LORRITOR-5|EXT_FLX|100,199|").NumberingPlan;

			Assert.Equal(0, plan.ExtStart);
			Assert.Equal(0, plan.PageEnd);
		}
	}
}

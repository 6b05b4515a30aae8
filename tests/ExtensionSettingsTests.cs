/*
 * Checks ExtensionSettings' static password encoding, which must give eight characters that decode
 * back and gives "" on failure both ways, and ValidateExtensionSettings, which returns false with
 * a message for a bad extension, password, NSP address, port prefix or VIP port.
 */
using Lorritor.CoreServices.ElroZo.Tapi;
using Xunit;

namespace Lorritor.Tests
{
	public class ExtensionSettingsTests
	{
		[Theory]
		[InlineData("1234")]
		[InlineData("12345678")]
		public void PasswordEncodingIsPaddedToEightAndRoundTrips(string password)
		{
			string encoded = ExtensionSettings.EncodePassword(password);

			// A four-digit password still encodes to eight characters, so decoding must drop the
			// padding to give "1234" back.
			Assert.Equal(8, encoded.Length);
			Assert.Equal(password, ExtensionSettings.DecodePassword(encoded));
		}

		[Theory]
		[InlineData("")]
		[InlineData("123456789")]
		[InlineData("12a4")]
		public void EncodePasswordRejectsEmptyLongOrNonNumeric(string password)
		{
			// Eight digits encode, but nine are rejected, as are empty and non-numeric input.
			Assert.Equal("", ExtensionSettings.EncodePassword(password));
		}

		[Theory]
		[InlineData("1234")]
		[InlineData("zzzzzzzz")]
		public void DecodePasswordRejectsWrongLengthOrNonNumericResult(string encoded)
		{
			// "1234" fails on length, while "zzzzzzzz" has eight characters but does not decode to
			// digits.
			Assert.Equal("", ExtensionSettings.DecodePassword(encoded));
		}

		/// <summary>
		/// Each failing row breaks one value of an otherwise valid set; the first row passes with
		/// 6999, a two-digit password, prefix 65 and VIP port 10000, while later rows fail just
		/// past some of these: prefix 66, port 9999.
		/// </summary>
		[Theory]
		[InlineData("6999", "12", "127.0.0.1", "127.0.0.1", 65, 10000, null)]
		[InlineData("12", "1234", "127.0.0.1", "127.0.0.1", 59, 58000, "Invalid Extension Length")]
		[InlineData("1a2", "1234", "127.0.0.1", "127.0.0.1", 59, 58000, "Extension not numeric")]
		[InlineData("700", "1234", "127.0.0.1", "127.0.0.1", 59, 58000, "Invalid Extension - 700.")]
		[InlineData("100", "1", "127.0.0.1", "127.0.0.1", 59, 58000, "Invalid Password Length")]
		[InlineData("100", "12a", "127.0.0.1", "127.0.0.1", 59, 58000, "Password not numeric")]
		[InlineData("100", "0123", "127.0.0.1", "127.0.0.1", 59, 58000, "Invalid Password - 0123.")]
		[InlineData("100", "1234", "127.0.0", "127.0.0.1", 59, 58000, "Invalid Private NSP IP Address - 127.0.0")]
		[InlineData("100", "1234", "127.0.0.1", "127.0.0.256", 59, 58000, "Invalid Public NSP IP Address - 127.0.0.256")]
		[InlineData("100", "1234", "127.0.0.1", "127.0.0.1", 66, 58000, "Invalid Port prefix - 66.")]
		[InlineData("100", "1234", "127.0.0.1", "127.0.0.1", 59, 9999, "Invalid VIP Port - 9999.")]
		public void ValidateExtensionSettingsReportsTheFirstBadValue(string ext, string pwd, string privateIp, string publicIp, int prefix, int vipPort, string error)
		{
			ExtensionSettings settings = new ExtensionSettings();
			settings.Extension = ext;
			settings.Password = pwd;
			settings.NspPrivateIPAddress = privateIp;
			settings.NspPublicIPAddress = publicIp;
			settings.PortNumberPrefix = prefix;
			settings.VipPort = vipPort;

			string message;
			// Success must leave the message empty, not null; failures only check how it starts.
			Assert.Equal(error == null, settings.ValidateExtensionSettings(out message));
			if (error == null)
				Assert.Equal("", message);
			else
				Assert.StartsWith(error, message);
		}
	}
}

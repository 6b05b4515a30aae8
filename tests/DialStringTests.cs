using System;
using Lorritor.CoreServices.ElroZo.Tapi;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// DialString keeps its dial plan in static lists; each test sets them up and puts the defaults back.
	/// </summary>
	[Collection("DialString static lists")]
	public class DialStringTests : IDisposable
	{
		public DialStringTests()
		{
			Reset();
			DialString.LineAccessCodes.Add("8");
			DialString.LocalSevenDigitsList.Add("555");
			DialString.LocalTenDigitsList.Add("444");
			DialString.LorritorLinksList.Add("62");
		}

		public void Dispose()
		{
			Reset();
		}

		private static void Reset()
		{
			DialString.LineAccessCodes.Clear();
			DialString.LineAccessCodes.Add("9");
			DialString.LocalSevenDigitsList.Clear();
			DialString.LocalTenDigitsList.Clear();
			DialString.LorritorLinksList.Clear();
			DialString.DefaultLineAccessCode = "9";
			DialString.LocalCabinetNumber = "000";
		}

		[Theory]
		[InlineData(null, null)]
		[InlineData("( ) -", "")]
		[InlineData("9911 23", "0@911")]              // emergency prefix, extra digits dropped
		[InlineData("8911", "8@911")]                 // emergency behind a line access code
		[InlineData("123", "0@123")]                  // internal destination (up to 4 digits)
		[InlineData("7123", "9@7123")]                // a leading 7, 8 or 9 is never internal
		[InlineData("62 1234", "0@621234")]           // link prefix
		[InlineData("000-4567", "0@0004567")]         // local cabinet counts as link while links exist
		[InlineData("621-234-5678", "9@16212345678")] // 10 digits are never a link: long distance
		[InlineData("1 (555) 123-4567", "9@1234567")] // local seven: 1 and area code dropped
		[InlineData("8 555 123 4567", "8@1234567")]   // local seven behind a line access code
		[InlineData("1-444-123-4567", "9@4441234567")] // local ten: 1 dropped
		[InlineData("8-444-123-4567", "8@4441234567")] // local ten behind a line access code
		[InlineData("9011441234567", "9@011441234567")] // dialled line access code
		[InlineData("555-1234 P12", "9@5551234P12")]  // post-dial part kept
		[InlineData("5551234p12", "9@555123412")]     // lowercase p is dropped, not post-dial
		[InlineData("555-1234,12", "9@5551234,12")]   // a pause and what follows kept
		public void GetDialPlanNumberAppliesTheFirstMatchingRule(string number, string expected)
		{
			Assert.Equal(expected, DialString.GetDialPlanNumber(number));
		}

		[Fact]
		public void DefaultLineAccessCodeDoesNotOverrideEmergencyOrInternal()
		{
			DialString.DefaultLineAccessCode = "7";

			Assert.Equal("7@5551234", DialString.GetDialPlanNumber("5551234"));
			Assert.Equal("0@911", DialString.GetDialPlanNumber("911"));
			Assert.Equal("0@123", DialString.GetDialPlanNumber("123"));
		}

		[Fact]
		public void CabinetNumberIsNoLinkWithoutLinks()
		{
			DialString.LorritorLinksList.Clear();

			Assert.False(DialString.isLorritorLink("0004567"));
			Assert.Equal("9@0004567", DialString.GetDialPlanNumber("0004567"));
		}

		[Theory]
		[InlineData("(555) 123-4567 p89", "5551234567")]
		[InlineData("555-1234", "5551234")]
		[InlineData("#21", "")]
		public void CleanNumberCutsAtFirstDtmfDelimiter(string number, string expected)
		{
			Assert.Equal(expected, DialString.CleanNumber(number));
		}

		[Theory]
		[InlineData("555-1234 p 12", "p12")]
		[InlineData("555-1234", "")]
		public void AddOnNumberKeepsFromFirstDtmfDelimiter(string number, string expected)
		{
			Assert.Equal(expected, DialString.AddOnNumber(number));
		}
	}
}

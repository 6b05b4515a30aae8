/*
 * Checks how LogEntry parses a pipe-separated line of session, type, timestamp, application, file,
 * function, line number and text. A bad field keeps its default rather than throwing, any other
 * field count gives a marked invalid entry, and ToString writes the same eight fields back.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;
using Xunit;

namespace Lorritor.Tests
{
	public class LogEntryTests
	{
		[Fact]
		public void EightFieldLineIsParsed()
		{
			LogEntry entry = new LogEntry("7|Error|2024/03/07 09:05:02.045|App|C:\\Src\\Foo.CS|Run|42|boom");

			Assert.Equal(7, entry.SessionID);
			Assert.Equal(LogEntryType.Error, entry.EntryType);
			Assert.Equal(new DateTime(2024, 3, 7, 9, 5, 2, 45), entry.TimeStamp);
			Assert.Equal("App", entry.ApplicationName);
			// The file field loses its folder and is lowered: C:\Src\Foo.CS gives foo.cs.
			Assert.Equal("foo.cs", entry.ApplicationFilename);
			Assert.Equal("Run", entry.ApplicationFunction);
			Assert.Equal(42, entry.ApplicationLineNumber);
			Assert.Equal("boom", entry.Entry);
		}

		[Theory]
		[InlineData("Fatal|2024/03/07 09:05:02.045|App|foo.cs|Run|42|text")]
		[InlineData("x|Fatal|2024/03/07 09:05:02.045|App|foo.cs|Run|42|text")]
		public void LineWithoutNumericSessionGetsSessionZero(string line)
		{
			LogEntry entry = new LogEntry(line);

			Assert.Equal(0, entry.SessionID);
			Assert.Equal(LogEntryType.Fatal, entry.EntryType);
			Assert.Equal("text", entry.Entry);
		}

		[Theory]
		[InlineData("Debug", LogEntryType.Debug)]
		[InlineData("Information", LogEntryType.Information)]
		[InlineData("Warning", LogEntryType.Warning)]
		[InlineData("Error", LogEntryType.Error)]
		[InlineData("Fatal", LogEntryType.Fatal)]
		[InlineData("Trace", LogEntryType.Warning)]
		public void TypeNameIsParsed(string name, LogEntryType expected)
		{
			Assert.Equal(expected, new LogEntry("1|" + name + "|2024/03/07 09:05:02.045|App|foo.cs|Run|42|text").EntryType);
		}

		[Fact]
		public void BadTimestampAndLineNumberKeepDefaults()
		{
			DateTime before = DateTime.Now;

			LogEntry entry = new LogEntry("1|Error|not a date|App|foo.cs|Run|x|text");

			// An unparsable timestamp leaves the time the entry was made, between the two clock
			// readings; line number x leaves 0.
			Assert.InRange(entry.TimeStamp, before, DateTime.Now);
			Assert.Equal(0, entry.ApplicationLineNumber);
		}

		[Fact]
		public void OtherFieldCountsGiveAnInvalidEntry()
		{
			LogEntry entry = new LogEntry("Error|text");

			// Two fields match neither form, so the entry becomes a Warning from the logging
			// system itself.
			Assert.Equal(LogEntryType.Warning, entry.EntryType);
			Assert.Equal("Invalid Log Entry", entry.Entry);
			Assert.Equal("LoggingSystem", entry.ApplicationName);
		}

		[Fact]
		public void TextWithoutSeparatorIsADebugEntryOfTheCaller()
		{
			LogEntry entry = new LogEntry("hello");

			Assert.Equal(LogEntryType.Debug, entry.EntryType);
			Assert.Equal("hello", entry.Entry);
			// The function is the method that called the constructor.
			Assert.Equal(nameof(TextWithoutSeparatorIsADebugEntryOfTheCaller), entry.ApplicationFunction);
		}

		[Fact]
		public void ToStringWritesEightFieldsThatParseBack()
		{
			LogEntry entry = new LogEntry();
			entry.SessionID = 3;
			entry.EntryType = LogEntryType.Information;
			entry.TimeStamp = new DateTime(2024, 3, 7, 9, 5, 2, 45);
			entry.ApplicationName = "App";
			entry.ApplicationFilename = "Foo.cs";
			entry.ApplicationFunction = "Run";
			entry.ApplicationLineNumber = 42;
			entry.Entry = "a|b";

			string line = entry.ToString();
			LogEntry back = new LogEntry(line);

			// The pipe in the text is written as a backslash so the line keeps eight fields, and
			// the filename comes out lowered.
			Assert.Equal("3|Information|2024/03/07 09:05:02.045|App|foo.cs|Run|42|a\\b", line);
			Assert.Equal(line, back.ToString());
		}
	}
}

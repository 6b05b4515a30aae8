/*
 * Writes log entries to System.Diagnostics.Trace as pipe-separated lines, one per line of message
 * text. LogError and LogInfo differ only in the entry type they pass to LogMessage, which adds a
 * timestamp, the product version and the file, method and line of the code that called them.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace Lorritor.Installation.SyveNor
{
	public static class QuickLog
	{
		public static void LogError(string text)
		{
			LogMessage("Error",text);
		}

		public static void LogInfo(string text)
		{
			LogMessage("Information",text);
		}
		
		private static void LogMessage(string entryType, string text)
		{
			// Any exception while logging, including one from a null text, is swallowed so the
			// caller carries on.
			try
			{
				string typeCode = "1";
				String softwareName = "LORRITOR App Manager - " + Application.ProductVersion;
				String file = "";
				String methodName = "";
				String lineNum = "";
				System.DateTime now = System.DateTime.Now;
				text = text.Trim();
				
				
				//How can I use the stack trace in .NET 2.0? - StackOverflow
				//http://stackoverflow.com/questions/965244/how-can-i-use-the-stack-trace-in-net-20
				StackFrame callStack = new StackFrame(2, true);
				
				// Frame 0 is LogMessage and frame 1 is LogError or LogInfo, so frame 2 is their
				// caller; this holds only while LogMessage is reached through one of those
				// wrappers.
				if (callStack != null)
				{
					file = callStack.GetFileName();
					if (file != null)
					{
						// Only the last path segment is kept, so a full source path is reduced to
						// its file name.
						String[] tempString = file.Split(Path.DirectorySeparatorChar);
						
						if (tempString != null && tempString.Length > 0)
						{
							file = tempString[tempString.Length - 1];
						}
					}
					else
					{
						// GetFileName returns null when no debug symbols are available, and this
						// fixed name is logged instead.
						file = "LorritorInstallHelperForm.cs"; // not an exe, so file info not available
					}
					
					methodName = callStack.GetMethod().Name;
					if (methodName == null)
					{
						methodName = "Not Available";
					}
					
					lineNum = callStack.GetFileLineNumber().ToString();

					if (lineNum == null)
					{
						lineNum = "Not Available";
					}
				}
				
				//TimeStamp year, month, day, hour, min, sec, millsec
				String timeStamp = string.Format("{1}{0}{2}{0}{3} {4}:{5}:{6}.{7}",
				                                 "/",
				                                 now.Year,
				                                 now.Month.ToString("D2"),
				                                 now.Day.ToString("D2"),
				                                 now.Hour.ToString("D2"),
				                                 now.Minute.ToString("D2"),
				                                 now.Second.ToString("D2"),
				                                 now.Millisecond.ToString("D3"));
				//Multiple lines of message text may need to be confronted.
				string[] multiLineText = text.Split('\n');
				// Each line becomes its own entry with the same header fields, as
				// "1|Error|timestamp|product|file|method|line|text", with the timestamp
				// zero-padded as year/MM/DD HH:mm:ss.fff.
				foreach (string curLine in multiLineText)
				{
					string logText = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}",
					                               typeCode,
					                               entryType,
					                               timeStamp,
					                               softwareName,
					                               file,
					                               methodName,
					                               lineNum,
					                               curLine);
					// Trimming removes a trailing '\r' left when CRLF text is split on '\n'.
					logText = logText.Trim();
					Trace.WriteLine(logText);
				}
			}
			catch {}
		}
	}
}

/*
 * Starts LorritorCopyFiles.exe under mono against a temporary folder that holds an upgrade folder
 * with a new TalvoTo.dll, a program folder with an old one, and a shell script that runs while the
 * copier waits. The copier gets the upgrade folder, the program folder, the script path with the
 * argument "again", then OldApp and the file names. The test checks that the first run of the
 * script had ended when the copier finished, that the file was replaced, and that the script was
 * started again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Lorritor.Tests
{
	/// <summary>
	/// LorritorCopyFiles.exe as TelveDex's Software Update starts it, with a shell script as the old program:
	/// the script notes each start in OldApp.started and runs a second.
	/// </summary>
	public class LorritorCopyFilesTests
	{
		[Fact]
		public void CopiesTheNamedFilesAfterTheOldProgramEndedAndStartsItAgain()
		{
			string folder = Path.Combine(Path.GetTempPath(), "LorritorCopyFiles-" + Guid.NewGuid().ToString("N"));
			string upgrade = Path.Combine(folder, "upgrade");
			string program = Path.Combine(folder, "program");
			string oldApp = Path.Combine(program, "OldApp");
			Directory.CreateDirectory(upgrade);
			Directory.CreateDirectory(program);
			File.WriteAllText(Path.Combine(upgrade, "TalvoTo.dll"), "new");
			File.WriteAllText(Path.Combine(program, "TalvoTo.dll"), "old");
			// The script appends its first argument to $0.started (OldApp.started) and then sleeps
			// one second, so each finished start leaves one line in that file.
			File.WriteAllText(oldApp, "#!/bin/sh\necho $1 >> \"$0.started\"\nsleep 1\n");
			Process.Start("chmod", "+x \"" + oldApp + "\"").WaitForExit();

			using (Process running = Process.Start(oldApp, "first"))
			using (Process copier = Process.Start("mono", string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"again\" \"OldApp\" \"LorritorUtilities.dll\" \"TalvoTo.dll\"",
				Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LorritorCopyFiles.exe"), upgrade, program, oldApp)))
			{
				// The copier gets up to 30 s to exit. By then the first run of the script must
				// also have ended.
				Assert.True(copier.WaitForExit(30000));
				Assert.True(running.HasExited);
			}
			Assert.Equal("new", File.ReadAllText(Path.Combine(program, "TalvoTo.dll")));
			// The restarted script runs on its own, so the test polls for up to 100 × 100 ms until
			// both lines are in the file.
			for (int i = 0; i < 100 && File.ReadAllText(oldApp + ".started") != "first\nagain\n"; i++)
			{
				Thread.Sleep(100);
			}
			Assert.Equal("first\nagain\n", File.ReadAllText(oldApp + ".started"));
			Directory.Delete(folder, true);
		}
	}
}

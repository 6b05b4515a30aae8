using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Lorritor.Applications.LorritorCopyFiles
{
    /// <summary>
    /// LorritorCopyFiles "upgrade folder" "program folder" "old exe" "its arguments" "file" ...:
    /// waits until the old exe's program has ended, copies each named file found in the upgrade
    /// folder into the program folder and starts the old exe again.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            while (Running(args[2]))
            {
                Thread.Sleep(250);
            }

            for (int i = 4; i < args.Length; i++)
            {
                string newFile = Path.Combine(args[0], args[i]);
                if (File.Exists(newFile))
                {
                    File.Copy(newFile, Path.Combine(args[1], args[i]), true);
                }
            }

            Process.Start(args[2], args[3]);
        }

        /// <summary>
        /// Whether the exe runs. Windows names a process after its exe; Mono names a managed
        /// program's process after itself (mono-sgen), so there the command lines in /proc tell.
        /// </summary>
        private static bool Running(string exe)
        {
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exe)).Length > 0)
            {
                return true;
            }
            if (Directory.Exists("/proc"))
            {
                int self = Process.GetCurrentProcess().Id;
                string name = Path.GetFileName(exe);
                foreach (Process process in Process.GetProcesses())
                {
                    try
                    {
                        if (process.Id != self && Array.Exists(File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0'), arg => Path.GetFileName(arg) == name))
                        {
                            return true;
                        }
                    }
                    catch (IOException)
                    {
                        // the process ended meanwhile
                    }
                }
            }
            return false;
        }
    }
}

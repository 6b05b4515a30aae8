using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Lorritor.Shared.Code;

namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// Runs a command through two batch files in the application data folder: the command itself
    /// goes to one file and a wrapper that calls it and records the errorlevel goes to another.
    /// Shared static file names mean only one command at a time.
    /// </summary>
    public static class ConsolePipe
    {
        /// <summary>
        /// Execute a console command, no command processing done
        /// </summary>
        public static bool ExecuteConsoleCommandBlocked(string command, string startupDirectory, out string outputMessage)
        {

            // Both batch files and the errorlevel file live here, so the folder must exist before
            // either is written.
            if (!Directory.Exists(workingDirectory))
                Directory.CreateDirectory(workingDirectory);

            outputMessage = "";
            errorlevel = 0;

            // If either file cannot be written, no process starts, the output stays empty, the
            // errorlevel stays 0 and the method still returns true.
            if (CreateTempCommandFile(startupDirectory))
            {
                if (LorritorHelper.OutputTextFile(commandFile, command, false))
                {
                    // The wrapper is started rather than the command file, so the errorlevel
                    // capture and the directory change run around the caller's command.
                    ProcessStartInfo procInfo = new ProcessStartInfo(tempCommandFile, "");
                    procInfo.RedirectStandardOutput = true;
                    // Output can only be redirected when UseShellExecute is false.
                    procInfo.UseShellExecute = false;
                    procInfo.WorkingDirectory = startupDirectory;
                    procInfo.CreateNoWindow = true;

                    Process p = new Process();
                    p.StartInfo = procInfo;
                    p.Start();

                    // Get the output into a string
                    outputMessage = p.StandardOutput.ReadToEnd();
                    QuickLog.LogInfo(outputMessage);
                    // Presumed failure until the errorlevel file yields a number, so an empty,
                    // missing or non-numeric file reports 1.
                    errorlevel = 1;

                    // Try and determine errorlevel 
                    try
                    {
                        // The wrapper writes this file with echo, so it holds the number followed
                        // by a space and a line break, which Trim removes.
                        string errorlevelRes = LorritorHelper.OpenTextFile(errorLevelFile, false);
                        errorlevelRes = errorlevelRes.Trim();
                        if (errorlevelRes.Length > 0 && LorritorHelper.IsNumeric(errorlevelRes))
                        {
                            int errorRes;
                            if (int.TryParse(errorlevelRes, out errorRes))
                                errorlevel = errorRes;

                        }
                    }
                    catch(Exception exp)
                    {
                        QuickLog.LogError("Error determining errorlevel " + exp.Message);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Return the value of errorlevel from the last command
        /// </summary>
        public static long GetErrorLevel()
        {
            // Only meaningful after ExecuteConsoleCommandBlocked; it is 0 when the batch files
            // could not be written.
            return errorlevel;
        }

        /// <summary>
        /// Create the temp batch file, that handles
        /// the errorlevel and exit
        /// </summary>
        private static bool CreateTempCommandFile(string directoryPath)
        {
            bool ret = false;
            try
            {
                // Create the directory if it does not already exist, specified as the working directory
                if (!Directory.Exists(directoryPath))
                    Directory.CreateDirectory(directoryPath);
     
                // Go to root, we have to do that no matter what (e.g. cd / ends up at e.g. c:\, not k:\)
                string lines = "@Echo Off\n";
                string startupPath = Application.StartupPath;
                // Changing to the root first gives a known starting point on the current drive
                // before the absolute cd that follows.
                lines += "cd\\\r\n";

                // cd to the specified directory
                if (string.IsNullOrEmpty(directoryPath) == true)
                {
                    // With no directory given, the batch changes to the application's startup
                    // folder.
                    lines += "cd \"" + startupPath + "\"\r\n";
                }
                else
                {
                    lines += "cd \"" + directoryPath + "\"\r\n";
                }

                // Reset the value of errorlevel by calling set errorlevel with no value
                lines += "Set Errorlevel=" + "\r\n";

                // Call the command file
                lines += "Call \"" + commandFile + "\"" + "\n";

                // The exit(default) errorlevel is the quit value, must reset with EXIT /b 0 or when set errorlevel is called, 
                // check for that value (errorCalled)
                lines += "IF %ErrorLevel% neq 0 GOTO :ErrorCommand" + "\r\n";
                // Both branches reach EndCommand; the error branch only adds an extra "Command
                // Error" line to the captured output.
                lines += "GOTO :EndCommand" + "\r\n";
                lines += ":ErrorCommand" + "\r\n";
                lines += "@Echo Command Error" + "\r\n";
                lines += ":EndCommand" + "\r\n";

                // Output errorlevel
                lines += "@echo %ErrorLevel% > \"" + errorLevelFile + "\"" + "\n";

                // Quit
                lines += "@Echo --------------------------------------------------------------------------------" + "\n";

                // Script file
                if (LorritorHelper.OutputTextFile(tempCommandFile, lines, false))
                {
                    ret = true;
                }
            }
            catch (Exception exp)
            {
                QuickLog.LogError("Fail to create Temp Command File - " + exp.Message);

            }
            return ret;
        }











        // WorkingDirectLocation 
        private static string workingDirectory = "";

        // File locations 
        private static string commandFile = "";
        private static string tempCommandFile = "";
        private static string errorLevelFile = "";

        // Errorlevel
        private static long errorlevel = 0;


        
        


        /// <summary>
        /// All paths are fixed once per process, under %AppData%\LORRITOR\LORRITORAppManager.
        /// </summary>
        static ConsolePipe()
        {
            workingDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
                   "\\LORRITOR\\LORRITORAppManager";
            commandFile = workingDirectory + "\\LorritorCommand.bat";
            tempCommandFile = workingDirectory + "\\LorritorCommandTemp.bat";
            errorLevelFile = workingDirectory + "\\LorritorErrorLevel.txt";
        }

       
    }
}

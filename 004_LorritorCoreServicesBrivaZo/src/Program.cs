/*
 * Entry point that decides whether to run the telephony service host. It goes ahead for an install
 * or uninstall switch, or when it is the only instance holding the named single-instance lock and
 * the service named below is not already running. Before starting, it rotates and opens a shared
 * trace log and writes a header block. It then hands control to CoreTelephonyService.RunService
 * and returns that service's ExitCode. An exception gives return code 1, and background logging is
 * shut down in the finally block on every exit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Configuration.Install;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo;
using System.Diagnostics;
using System.IO;

namespace Lorritor.CoreServices.BrivaZo
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static int Main(string[] args)
        {
            // Stays 0 when the start branch is skipped, for example when another instance already
            // holds the lock.
            int iRc = 0;
            try
            {

                bool bRestart = false;
                string sCmdArgs = "";
                // Only a single argument is treated as a switch; with zero, two or more arguments
                // sCmdArgs stays empty and the instance and service checks alone decide.
                if (args.Length == 1)
                {
                    sCmdArgs = args[0];
                }
                // Check if service is running.
                ServiceController svc = new ServiceController();
                // Any failure reading the status, such as the service not being installed, is
                // swallowed and leaves bRestart false.
                try
                {
                    svc.ServiceName = "LORRITOR Core Telephony Service";
                    svc.Refresh();
                    // A running service sets bRestart, which blocks the normal start path below
                    // but not the install or uninstall switches.
                    if (svc.Status == ServiceControllerStatus.Running)
                    {
                        bRestart = true;
                    }
                }
                catch
                {
                }

                // The lock is held for the whole run, because the service is started inside this
                // using block and the lock is released only when the block ends.
                using (SingleInstance instance = new SingleInstance("Lorritor.CoreServices"))
                {
                    // Switches are compared exactly, so "-I" or "--i" count as no switch.
                    if (sCmdArgs == "-i" || sCmdArgs == "/i" || sCmdArgs == "-u" || sCmdArgs == "/u" || (instance.IsSingleInstance == true && bRestart == false))
                    {
                        // AutoFlush writes each Trace line to the log file at once, so the file
                        // stays current even if the process ends abruptly.
                        System.Diagnostics.Trace.AutoFlush = true;

                        string sLogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\LORRITOR\ElroZoTelephony";
                        string sLogName = sLogPath + @"\ElroZoTelephonyLog.txt";
                        string sBackLogName = sLogPath + @"\ElroZoTelephonyLog.bak.txt";
                        // CreateDirectory does nothing when the folder already exists, so
                        // repeating it on every start is harmless.
                        System.IO.Directory.CreateDirectory(sLogPath);

                        FileInfo file = new FileInfo(sLogName);
                        // Backup File if file is greater than 2 MB in size.
                        try
                        {
                            if (file.Exists == true)
                            {
                                // Only one backup is kept: a log of 2,100,000 bytes exceeds
                                // 2,048,000, so any old .bak file is deleted and the current log
                                // is renamed to it; the append below then starts a new file.
                                if (file.Length > 2048000)
                                {
                                    if (File.Exists(sBackLogName))
                                    {
                                        File.Delete(sBackLogName);
                                    }
                                    File.Move(sLogName, sBackLogName);
                                }
                            }
                        }
                        catch (Exception exException)
                        {
                            // The file listener is not attached yet, so a rotation error reaches
                            // only the listeners already present, and startup continues with the
                            // existing log.
                            Trace.WriteLine("Error - " + exException.Message);
                        }
                        // Append mode creates the file if it is missing, and FileShare.ReadWrite
                        // lets other processes read or write the log while it is held open here.
                        Stream logFile = new FileStream(sLogName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                        TextWriterTraceListener twtlListener = new TextWriterTraceListener(logFile);
                        twtlListener.TraceOutputOptions = System.Diagnostics.TraceOptions.DateTime;
                        Trace.Listeners.Add(twtlListener);
                        Trace.WriteLine("\n");
                        Trace.WriteLine("==========================================================================");
                        Trace.WriteLine(Application.ProductName);
                        Trace.WriteLine("Release " + Application.ProductVersion);
                        Trace.WriteLine(Environment.OSVersion.VersionString);
                        Trace.WriteLine("Hostname: " + Environment.MachineName);
                        Trace.WriteLine("User: " + Environment.UserName);
                        Trace.WriteLine(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                        Trace.WriteLine("==========================================================================");

                        Log.IncrementSessionID(true);
                        Log.OutputDebug("LORRITOR Core Telephony Service Start");

                        CoreTelephonyService ctsMain = new CoreTelephonyService();
                        // RunService blocks here for the service's lifetime; ExitCode is read only
                        // after it returns.
                        ctsMain.RunService(args);

                        iRc = ctsMain.ExitCode;

                    }


                }
            }
            catch (Exception exException)
            {
                // Any exception from log setup or from RunService lands here and forces return
                // code 1.
                Log.OutputFatal("Application Abend: " + exException.Message);
                System.Diagnostics.Trace.WriteLine("Abend: Error in LORRITOR Core Telephony Service - " + exException.Message);
                iRc = 1;
            }
            finally
            {
                // Runs even when the start branch was skipped, so every launch logs an exit line
                // and stops background logging.
                Log.OutputDebug("LORRITOR Core Telephony Service Exit - Error Code - " + iRc.ToString());
                System.Diagnostics.Trace.WriteLine("LORRITOR Core Telephony Service Exit - Error Code - " + iRc.ToString());

                Log.EndBackgroundLogging();
            }
            return iRc;
        }
    }
}

/*
 * Sends each log entry to a LogViewing object reached through .NET Remoting over TCP on the local
 * machine, at the port returned by Log.GetLogViewingConnectionPort. The proxy is created on first
 * use and kept in a static field for later calls.
 */
using System;
using System.Diagnostics;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    public static class LogViewer
    {
        private static LogViewing lorritorLogViewing;
        public static void ProcessLogEntry(LogEntry logEntry)
        {
            try
            {
                if (lorritorLogViewing == null)
                {
                    lorritorLogViewing = new LogViewing();
                    lorritorLogViewing = (LogViewing)Activator.GetObject(typeof(LogViewing), string.Format("tcp://127.0.0.1:{0}/LORRITORLogViewingUri", Log.GetLogViewingConnectionPort()));
                }

                lorritorLogViewing.ProcessLogEntry(logEntry);
            }
            catch (Exception ex)
            {
                // Errors are written only to Trace and never reach the caller, so a missing viewer
                // does not stop logging.
                Trace.WriteLine("Log Viewing Failed " + ex.Message + " - " + ex.StackTrace);
            }    
       }
    }
}

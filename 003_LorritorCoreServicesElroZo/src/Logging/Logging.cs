using System;
using System.Diagnostics;
using Lorritor.CoreServices.ElroZo.NamedPipesClient;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// Each call forwards to the shared logging proxy; this object only exposes them remotely.
    /// </summary>
    public class Logging:MarshalByRefObject
    {
        public Logging()
        {
            System.Diagnostics.Trace.WriteLine("Instance of LORRITORLog is created");
        }

        /// <summary>
        /// Checks if the logging service is available
        /// </summary>
        /// <returns>returns true if  logging service is available</returns>
		public bool IsLoggingAvailable()
		{
			return LogProxyCallback.GetLogProxyInstance().IsLoggingAvailable();
		}

        /// <summary>
        /// Checks if the log processing is paused
        /// </summary>
        /// <returns>returns true if  log processing is paused</returns>
        public bool IsLogProcessingPaused()
        {
            return LogProxyCallback.GetLogProxyInstance().IsLogProcessingPaused();
        }


        /// <summary>
        /// Pause log processing while logging into the log file
        /// </summary>
        public void PauseLogProcessing(bool pause)
        {
            LogProxyCallback.GetLogProxyInstance().PauseLogProcessing(pause);
        }

        public string GetLoggingDirectory()
        {
            return LogProxyCallback.GetLogProxyInstance().GetLoggingDirectory();
        }

        public void LogNotification(LogEntry logEntry)
        {
            LogProxyCallback.GetLogProxyInstance().LogNotification(logEntry);
        }

        public void SetSubscription(bool subscribe)
        {
            LogProxyCallback.GetLogProxyInstance().SetSubscription(subscribe);
        }

        public bool HasSubscription()
        {
            return LogProxyCallback.GetLogProxyInstance().HasSubscription();
        }

        /// <summary>
        /// Gets the current log session ID
        /// </summary>
        public int GetCurrentSessionID()
        {
            return LogProxyCallback.GetLogProxyInstance().GetCurrentSessionID();
        }

        /// <summary>
        /// Increments the log session ID
        /// </summary>
        /// <returns>returns new session ID</returns>
        public int IncrementSessionID()
        {
            return LogProxyCallback.GetLogProxyInstance().IncrementSessionID();
        }
    }
}

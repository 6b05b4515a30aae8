using System;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.NamedPipesClient;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// Exposed by the Main App as a MarshalByRefObject. 
    /// This is called by a log viewing utility to 
    /// pass log entries on to the log viewer
    /// </summary>
    public class LogViewing:MarshalByRefObject
    {
        static LogViewing()
        {
        }

        /// <summary>
        /// Invoked remotely; each entry is handed straight to the shared viewer proxy.
        /// </summary>
        public void ProcessLogEntry(LogEntry logEntry)
        {
            LogViewerProxyCallback.GetViewerProxyInstance().ProcessLogEntry(logEntry);
        }
    }
}

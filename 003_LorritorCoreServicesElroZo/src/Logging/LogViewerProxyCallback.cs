using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Logging;

/// <summary>
/// ElroZo Logging Namespace
/// </summary>
namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// Proxy callback singleton class that can be used to route logging
    /// messages to a UI implemented with the ILogViewer interface.
    /// </summary>
    public class LogViewerProxyCallback
    {
        /// <summary>
        /// These are static, so one viewer is shared by the whole process, and attaching a new
        /// viewer replaces the previous one.
        /// </summary>
        private static ILogViewer logViewer = null;
        private static LogViewerProxyCallback viewerProxyCallback = null;
        private LogViewerProxyCallback(){}

        /// <summary>
        /// Method that can be used to attach the log viewer
        /// the UI ILogViewer interface object. This will be the
        /// target for all log messages logged to this callback
        /// </summary>
        /// <param name="viewer">ILogViewer interface</param>
        public static void AttachViewer( ILogViewer viewer )
        {
            // A null viewer is ignored, so passing null keeps the current viewer. Call
            // DetachViewer to remove it.
            if( viewer != null )
            {
                logViewer = viewer;
            }
        }

        /// <summary>
        /// Method that can be used to detach the
        /// UI ILogViewer interface object.
        /// </summary>
        public static void DetachViewer()
        {
            logViewer = null;
        }

        /// <summary>
        /// Method to return the singleton object for
        /// the LogViewerProxyCallback
        /// </summary>
        /// <returns>A LogViewerProxyCallback object</returns>
        public static LogViewerProxyCallback GetViewerProxyInstance()
        {
            // The instance is created lazily, and the check has no lock.
            if( viewerProxyCallback == null )
            {
                viewerProxyCallback = new LogViewerProxyCallback();
            }

            return viewerProxyCallback;
        }

        /// <summary>
        /// Process a log entry using the ILogViewer interface
        /// </summary>
        /// <param name="logEntry">Log entry to be processed</param>
        public void ProcessLogEntry( LogEntry logEntry )
        {
            // Entries that arrive while no viewer is attached are dropped, not queued.
            if( logViewer != null )
            {
                logViewer.LogNotification( logEntry );
            }
        }
    }
}

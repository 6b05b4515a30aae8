namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// Proxy callback singleton of the logging service: the Logging remote object passes every
    /// call to the ILogObserver the service attached here.
    /// </summary>
    public class LogProxyCallback : ILogObserver
    {
        /// <summary>
        /// Static, so one observer is shared by the whole process; attaching replaces the previous
        /// one. With no observer attached the logging is reported as not available.
        /// </summary>
        private static ILogObserver logObserver = null;
        private static LogProxyCallback logProxyCallback = null;
        private LogProxyCallback(){}

        /// <summary>
        /// Attaches the logging service's ILogObserver; null is ignored.
        /// </summary>
        public static void AttachObserver( ILogObserver observer )
        {
            if( observer != null )
            {
                logObserver = observer;
            }
        }

        public static void DetachObserver()
        {
            logObserver = null;
        }

        public static LogProxyCallback GetLogProxyInstance()
        {
            if( logProxyCallback == null )
            {
                logProxyCallback = new LogProxyCallback();
            }

            return logProxyCallback;
        }

        public bool IsLoggingAvailable()
        {
            ILogObserver observer = logObserver;
            return observer != null && observer.IsLoggingAvailable();
        }

        public bool IsLogProcessingPaused()
        {
            ILogObserver observer = logObserver;
            return observer != null && observer.IsLogProcessingPaused();
        }

        public void PauseLogProcessing(bool pause)
        {
            ILogObserver observer = logObserver;
            if( observer != null )
            {
                observer.PauseLogProcessing(pause);
            }
        }

        /// <summary>
        /// Entries that arrive while no observer is attached are dropped.
        /// </summary>
        public void LogNotification(LogEntry logEntry)
        {
            ILogObserver observer = logObserver;
            if( observer != null )
            {
                observer.LogNotification(logEntry);
            }
        }

        public string GetLoggingDirectory()
        {
            ILogObserver observer = logObserver;
            return observer != null ? observer.GetLoggingDirectory() : "";
        }

        public void SetSubscription(bool subscribe)
        {
            ILogObserver observer = logObserver;
            if( observer != null )
            {
                observer.SetSubscription(subscribe);
            }
        }

        public bool HasSubscription()
        {
            ILogObserver observer = logObserver;
            return observer != null && observer.HasSubscription();
        }

        public int GetCurrentSessionID()
        {
            ILogObserver observer = logObserver;
            return observer != null ? observer.GetCurrentSessionID() : -1;
        }

        public int IncrementSessionID()
        {
            ILogObserver observer = logObserver;
            return observer != null ? observer.IncrementSessionID() : -1;
        }
    }
}

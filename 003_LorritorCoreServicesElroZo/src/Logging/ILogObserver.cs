namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// Receives log entries that are forwarded for display.
    /// </summary>
    public interface ILogViewer
    {
        // call denotes the fact that we have logged something and we should pass it on
        void LogNotification(LogEntry logEntry);
    }

    /// <summary>
    /// Source of log entries. It can be paused, subscribed to, and keeps a session counter.
    /// </summary>
    public interface ILogObserver
    {
        bool IsLoggingAvailable();
        bool IsLogProcessingPaused();
        void PauseLogProcessing(bool pause);
        // call denotes the fact that we have logged something and we should pass it on
        void LogNotification(LogEntry logEntry);
        string GetLoggingDirectory();
        void SetSubscription(bool subscribe);
        bool HasSubscription();
        int GetCurrentSessionID();
        /// <summary>
        /// Advances the session id. GetCurrentSessionID reads it without changing it.
        /// </summary>
        int IncrementSessionID();
    }
}

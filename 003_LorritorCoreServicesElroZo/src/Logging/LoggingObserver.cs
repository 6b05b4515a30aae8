using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// The logging service's ILogObserver. Entries are queued and a writer thread appends each
    /// one, as its LogEntry line, to the day's file "yyyy.MM.dd.log" in the logging directory, so
    /// the names sort by time. While paused the entries wait in the queue; while a viewer has
    /// subscribed each written entry is also handed to LogViewer.ProcessLogEntry. Each entry takes
    /// the current session, a counter kept in LogSession.txt beside the logs.
    /// </summary>
    public class LoggingObserver : ILogObserver
    {
        private string loggingDirectory;
        private string sessionFilename;
        private int sessionID = 0;
        private bool paused = false;
        private bool subscribed = false;
        private bool running = true;
        private Queue logQueue = new Queue();
        private Thread writerThread;

        public LoggingObserver(string loggingDirectory)
        {
            this.loggingDirectory = loggingDirectory;
            Directory.CreateDirectory(loggingDirectory);

            sessionFilename = Path.Combine(loggingDirectory, "LogSession.txt");
            if (File.Exists(sessionFilename))
            {
                int.TryParse(File.ReadAllText(sessionFilename).Trim(), out sessionID);
            }

            writerThread = new Thread(new ThreadStart(WriterLoop));
            writerThread.Name = "Log Writer";
            writerThread.IsBackground = true;
            writerThread.Start();
        }

        /// <summary>
        /// Writes what is still queued, paused or not, and ends the writer thread.
        /// </summary>
        public void Stop()
        {
            lock (logQueue)
            {
                running = false;
                Monitor.PulseAll(logQueue);
            }
            writerThread.Join();
        }

        public bool IsLoggingAvailable()
        {
            return running;
        }

        public bool IsLogProcessingPaused()
        {
            return paused;
        }

        public void PauseLogProcessing(bool pause)
        {
            lock (logQueue)
            {
                paused = pause;
                Monitor.PulseAll(logQueue);
            }
        }

        /// <summary>
        /// The entry takes the current session on arrival: the viewer reads a session as one run
        /// of rows, whichever program logged them.
        /// </summary>
        public void LogNotification(LogEntry logEntry)
        {
            lock (logQueue)
            {
                logEntry.SessionID = sessionID;
                logQueue.Enqueue(logEntry);
                Monitor.PulseAll(logQueue);
            }
        }

        public string GetLoggingDirectory()
        {
            return loggingDirectory;
        }

        public void SetSubscription(bool subscribe)
        {
            subscribed = subscribe;
        }

        public bool HasSubscription()
        {
            return subscribed;
        }

        public int GetCurrentSessionID()
        {
            return sessionID;
        }

        public int IncrementSessionID()
        {
            lock (logQueue)
            {
                sessionID++;
                File.WriteAllText(sessionFilename, sessionID.ToString());
                return sessionID;
            }
        }

        private void WriterLoop()
        {
            while (true)
            {
                LogEntry[] logEntries;
                lock (logQueue)
                {
                    while ((logQueue.Count == 0 || paused) && running)
                    {
                        Monitor.Wait(logQueue);
                    }
                    if (logQueue.Count == 0)
                    {
                        return;
                    }
                    logEntries = new LogEntry[logQueue.Count];
                    logQueue.CopyTo(logEntries, 0);
                    logQueue.Clear();
                }

                try
                {
                    string filename = Path.Combine(loggingDirectory, DateTime.Now.ToString("yyyy.MM.dd") + ".log");
                    using (StreamWriter writer = new StreamWriter(new FileStream(filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                    {
                        foreach (LogEntry logEntry in logEntries)
                        {
                            writer.WriteLine(logEntry.ToString());
                        }
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine("Log File Write Failed " + exception.Message);
                }

                if (subscribed)
                {
                    foreach (LogEntry logEntry in logEntries)
                    {
                        LogViewer.ProcessLogEntry(logEntry);
                    }
                }
            }
        }
    }
}

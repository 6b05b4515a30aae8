using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.NamedPipesClient;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    /// <summary>
    /// Static front end of the logging system. Each Output call builds a LogEntry with the
    /// caller's file, function and line, writes its line to Trace and hands it to the logging
    /// service, the Logging object at tcp://127.0.0.1:{ConnectionLogging}/LORRITORLoggingUri.
    /// Without a logging service the entries still go to Trace.
    /// </summary>
    public static class Log
    {
        public enum LoggingProtocol
        {
            UseRemoting,
            UseNamedPipes
        }

        /// <summary>
        /// Bit flags of LogEntryType; an entry whose type is not set here is dropped. The default
        /// leaves out Debug, 31 allows every type.
        /// </summary>
        public static int LoggingAuthorized = 30;

        /// <summary>
        /// Also writes every entry to an attached debugger's output.
        /// </summary>
        public static bool DebugOutput = false;

        /// <summary>
        /// Lets failures to reach the logging service reach the caller instead of being swallowed.
        /// </summary>
        public static bool RethrowExceptions = false;

        /// <summary>
        /// With UseNamedPipes the entries go to the logging service's pipe; the other calls stay on
        /// remoting.
        /// </summary>
        public static LoggingProtocol LogMessagingProtocol = LoggingProtocol.UseRemoting;

        /// <summary>
        /// The logging service's pipe is this name followed by its ConnectionLogging port.
        /// </summary>
        public const string LoggingPipeName = "LORRITORLoggingPipe";

        private static string loggingApplicationName = null;

        /// <summary>
        /// After a failed call the logging service is not tried again for this many milliseconds.
        /// </summary>
        private const int RetryInterval = 10000;
        private static Logging logging = null;
        private static PipeConnection pipeConnection = null;
        private static DateTime retryTime = DateTime.MinValue;
        private static bool serviceReported = false;
        private static int sessionID = 0;
        private static bool sessionKnown = false;
        private static object syncRoot = new object();

        private static Queue backgroundQueue = new Queue();
        private static Thread backgroundThread = null;
        private static bool runInBackground = false;

        public static string LoggingApplicationName
        {
            get
            {
                if (loggingApplicationName == null)
                {
                    loggingApplicationName = Application.ProductName;
                }
                return loggingApplicationName;
            }
            set { loggingApplicationName = value; }
        }

        /// <summary>
        /// Version of the program that is running (the entry assembly).
        /// </summary>
        public static string Version
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    assembly = Assembly.GetExecutingAssembly();
                }
                return assembly.GetName().Version.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OutputDebug(string text)
        {
            Output(LogEntryType.Debug, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OutputInfo(string text)
        {
            Output(LogEntryType.Information, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OutputWarning(string text)
        {
            Output(LogEntryType.Warning, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OutputError(string text)
        {
            Output(LogEntryType.Error, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OutputFatal(string text)
        {
            Output(LogEntryType.Fatal, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Output(LogEntryType entryType, string text)
        {
            if (((int)entryType & LoggingAuthorized) == 0)
            {
                return;
            }

            LogEntry logEntry = new LogEntry();
            try
            {
                logEntry.SessionID = sessionID;
                logEntry.EntryType = entryType;
                logEntry.TimeStamp = DateTime.Now;
                logEntry.ApplicationName = LoggingApplicationName;
                logEntry.ApplicationFilename = "";
                logEntry.ApplicationFunction = "";
                logEntry.ApplicationLineNumber = 0;
                logEntry.Entry = text;

                // Frame 2 is the method that called OutputDebug, OutputInfo, ...
                StackFrame stackFrame = new StackFrame(2, true);
                string fileName = stackFrame.GetFileName();
                if (fileName != null)
                {
                    string[] chunks = fileName.Split('\\', '/');
                    logEntry.ApplicationFilename = chunks[chunks.Length - 1];
                }
                MethodBase method = stackFrame.GetMethod();
                if (method != null)
                {
                    logEntry.ApplicationFunction = method.Name;
                }
                logEntry.ApplicationLineNumber = stackFrame.GetFileLineNumber();

                string line = logEntry.ToString();
                Trace.WriteLine(line);
                if (DebugOutput && Debugger.IsLogging())
                {
                    Debugger.Log(0, entryType.ToString(), line + Environment.NewLine);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Log Output Failed " + exception.Message);
                if (RethrowExceptions)
                {
                    throw;
                }
                return;
            }

            lock (backgroundQueue)
            {
                if (runInBackground)
                {
                    backgroundQueue.Enqueue(logEntry);
                    Monitor.Pulse(backgroundQueue);
                    return;
                }
            }

            SendLogEntry(logEntry, RethrowExceptions);
        }

        /// <summary>
        /// From here until EndBackgroundLogging the entries are handed to the logging service by a
        /// background thread, so the callers do not wait for it.
        /// </summary>
        public static void BeginBackgroundLogging()
        {
            lock (backgroundQueue)
            {
                if (backgroundThread == null)
                {
                    runInBackground = true;
                    backgroundThread = new Thread(new ThreadStart(BackgroundLoggingLoop));
                    backgroundThread.Name = "Background Logging";
                    backgroundThread.IsBackground = true;
                    backgroundThread.Start();
                }
            }
        }

        /// <summary>
        /// Stops background logging; returns once the entries still queued have been handed on.
        /// </summary>
        public static void EndBackgroundLogging()
        {
            Thread thread;
            lock (backgroundQueue)
            {
                thread = backgroundThread;
                backgroundThread = null;
                runInBackground = false;
                Monitor.PulseAll(backgroundQueue);
            }

            if (thread != null)
            {
                thread.Join();
            }
        }

        private static void BackgroundLoggingLoop()
        {
            while (true)
            {
                LogEntry logEntry;
                lock (backgroundQueue)
                {
                    while (backgroundQueue.Count == 0 && runInBackground)
                    {
                        Monitor.Wait(backgroundQueue);
                    }
                    if (backgroundQueue.Count == 0)
                    {
                        return;
                    }
                    logEntry = (LogEntry)backgroundQueue.Dequeue();
                }

                SendLogEntry(logEntry, false);
            }
        }

        private static void SendLogEntry(LogEntry logEntry, bool rethrow)
        {
            try
            {
                Logging service = GetLogging(rethrow);
                if (service != null)
                {
                    // The first entry after (re)connecting takes the service's current session.
                    if (!sessionKnown)
                    {
                        int currentSessionID = service.GetCurrentSessionID();
                        if (currentSessionID >= 0)
                        {
                            sessionID = currentSessionID;
                            logEntry.SessionID = currentSessionID;
                        }
                        sessionKnown = true;
                    }
                    if (LogMessagingProtocol == LoggingProtocol.UseNamedPipes)
                    {
                        SendByNamedPipe(logEntry);
                    }
                    else
                    {
                        service.LogNotification(logEntry);
                    }
                    serviceReported = false;
                }
            }
            catch (Exception exception)
            {
                LoggingFailed(exception);
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the entry's line to the logging service's pipe and waits for its answer; a
        /// broken connection is dropped and made again for the next entry.
        /// </summary>
        private static void SendByNamedPipe(LogEntry logEntry)
        {
            lock (syncRoot)
            {
                try
                {
                    if (pipeConnection == null)
                    {
                        pipeConnection = new PipeConnection(new NamedPipeClientStream(".", LoggingPipeName + GetLogSettings().ConnectionLogging, PipeDirection.InOut));
                        pipeConnection.Connect();
                    }
                    pipeConnection.Write(logEntry.ToString());
                    if (pipeConnection.Read() == null)
                    {
                        throw new NamedPipeIOException("Logging service closed the pipe");
                    }
                }
                catch
                {
                    if (pipeConnection != null)
                    {
                        pipeConnection.Dispose();
                        pipeConnection = null;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// The proxy of the logging service, or null while a failed call is less than
        /// RetryInterval ago (unless the failure is to be rethrown: then it is tried again).
        /// </summary>
        private static Logging GetLogging(bool rethrow)
        {
            lock (syncRoot)
            {
                if (!rethrow && DateTime.Now < retryTime)
                {
                    return null;
                }
                if (logging == null)
                {
                    logging = (Logging)Activator.GetObject(typeof(Logging), String.Format("tcp://127.0.0.1:{0}/LORRITORLoggingUri", GetLogSettings().ConnectionLogging));
                }
                return logging;
            }
        }

        private static void LoggingFailed(Exception exception)
        {
            lock (syncRoot)
            {
                retryTime = DateTime.Now.AddMilliseconds(RetryInterval);
                sessionKnown = false;
                // Written once until the service is reached again, not for every entry.
                if (!serviceReported)
                {
                    serviceReported = true;
                    Trace.WriteLine("Logging Service Not Available - " + exception.Message);
                }
            }
        }

        /// <summary>
        /// One call to the logging service; failValue when it cannot be reached.
        /// </summary>
        private static T CallLogging<T>(Func<Logging, T> call, T failValue)
        {
            T result = failValue;
            try
            {
                Logging service = GetLogging(RethrowExceptions);
                if (service != null)
                {
                    result = call(service);
                    serviceReported = false;
                }
            }
            catch (Exception exception)
            {
                LoggingFailed(exception);
                if (RethrowExceptions)
                {
                    throw;
                }
            }
            return result;
        }

        public static bool IsLoggingAvailable()
        {
            return CallLogging(service => service.IsLoggingAvailable(), false);
        }

        public static string GetLoggingDirectory()
        {
            return CallLogging(service => service.GetLoggingDirectory(), "");
        }

        public static void PauseLogProcessing(bool pause)
        {
            CallLogging(service => { service.PauseLogProcessing(pause); return true; }, false);
        }

        public static void SetSubscription(bool subscribe)
        {
            CallLogging(service => { service.SetSubscription(subscribe); return true; }, false);
        }

        public static bool HasSubscription()
        {
            return CallLogging(service => service.HasSubscription(), false);
        }

        /// <summary>
        /// Starts a new session at the logging service; later entries of this process carry its
        /// ID. With newLocalSession the session also advances here when the service cannot be
        /// reached, so the Trace log still shows where the session starts.
        /// </summary>
        public static int IncrementSessionID(bool newLocalSession)
        {
            int newSessionID = CallLogging(service => service.IncrementSessionID(), -1);
            lock (syncRoot)
            {
                if (newSessionID >= 0)
                {
                    sessionID = newSessionID;
                    sessionKnown = true;
                }
                else if (newLocalSession)
                {
                    sessionID++;
                }
                return sessionID;
            }
        }

        public static int GetLogViewingConnectionPort()
        {
            return GetLogSettings().ConnectionLogViewing;
        }

        /// <summary>
        /// The folder of LogSettings.xml: the RunLocal folder beside the program if there is one,
        /// else the common application data folder.
        /// </summary>
        public static string GetLogSettingsDirectory()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\LORRITOR\LorritorLogging";
            string fullPath = Application.StartupPath + Path.DirectorySeparatorChar + "RunLocal";
            if (Directory.Exists(fullPath))
            {
                path = fullPath;
            }
            return path;
        }

        /// <summary>
        /// Reads LogSettings.xml from GetLogSettingsDirectory(); a missing file is written with
        /// the defaults.
        /// </summary>
        private static LogSettings GetLogSettings()
        {
            LogSettings settings = new LogSettings();
            try
            {
                string path = GetLogSettingsDirectory();

                string filename = path + Path.DirectorySeparatorChar + "LogSettings.xml";

                settings = LogSettings.Load(filename);

                if (!File.Exists(filename))
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    settings.Save(filename);
                }
            }
            catch (Exception exception)
            {
                // Not Log.OutputError: this runs while an entry is being logged.
                Trace.WriteLine("Unable to load Log Settings data! - " + exception.Message);
            }

            return settings;
        }
    }
}

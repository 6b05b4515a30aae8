using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.LoggingService
{
    /// <summary>
    /// The "LORRITOR Logging Service" as a plain program (and, started by the Windows service control
    /// manager, as the Windows service, LoggingWindowsService). It reads LogSettings.xml from
    /// Log.GetLogSettingsDirectory() (RunLocal beside the exe, else the common application data
    /// folder), writes the logs to its Logs folder, serves Logging at
    /// tcp://127.0.0.1:{ConnectionLogging}/LORRITORLoggingUri and Log's pipe
    /// (LoggingPipeName + ConnectionLogging), and runs until Enter is pressed or the process is
    /// stopped.
    /// </summary>
    public static class Program
    {
        private static TcpChannel channel;
        private static ChannelManager channelManager;
        private static LoggingObserver loggingObserver;
        private static bool serviceRegistered = false;

        public static void Main(string[] args)
        {
            // Started by the Windows service control manager (no desktop): runs as the Windows
            // service. Mono has no service control manager and always starts the console program.
            if (!Environment.UserInteractive && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                System.ServiceProcess.ServiceBase.Run(new LoggingWindowsService());
                return;
            }

            Start(Log.GetLogSettingsDirectory());
            Console.WriteLine("LORRITOR Logging Service: logs in " + loggingObserver.GetLoggingDirectory() + ". Press Enter to stop.");

            // Without a console to read from, it runs until the process is stopped.
            if (Console.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            Stop();
        }

        public static void Start(string settingsDirectory)
        {
            string filename = Path.Combine(settingsDirectory, "LogSettings.xml");
            LogSettings settings = LogSettings.Load(filename);
            if (!File.Exists(filename))
            {
                Directory.CreateDirectory(settingsDirectory);
                settings.Save(filename);
            }

            loggingObserver = new LoggingObserver(Path.Combine(settingsDirectory, "Logs"));
            LogProxyCallback.AttachObserver(loggingObserver);

            IDictionary properties = new Hashtable();
            properties["name"] = "tcp-logging";
            properties["port"] = settings.ConnectionLogging;
            properties["bindTo"] = "127.0.0.1";
            channel = new TcpChannel(properties, null, null);
            ChannelServices.RegisterChannel(channel, false);
            if (!serviceRegistered)
            {
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(Logging), "LORRITORLoggingUri", WellKnownObjectMode.Singleton);
                serviceRegistered = true;
            }

            channelManager = new ChannelManager(Log.LoggingPipeName + settings.ConnectionLogging);
            channelManager.LogObserver = loggingObserver;
            channelManager.Initialize();
        }

        public static void Stop()
        {
            channelManager.Stop();
            ChannelServices.UnregisterChannel(channel);
            LogProxyCallback.DetachObserver();
            loggingObserver.Stop();
        }
    }
}

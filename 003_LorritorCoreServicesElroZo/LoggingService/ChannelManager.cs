/*
 * Accepts log entries over a named pipe for the logging service. A background listen thread
 * repeatedly opens a new server instance of the pipe and waits for a client. Each connected
 * instance is added to a shared list and served by its own background thread. That thread reads
 * entry lines, passes each to the observer as a LogEntry and answers "OK", then removes and
 * disposes the instance. Initialize must run before Stop, since Stop joins the thread Initialize
 * creates.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO.Pipes;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.NamedPipesClient;

namespace Lorritor.CoreServices.LoggingService
{
    /// <summary>
    /// Service side of Log's named-pipe transport: a listen thread takes each client on its own
    /// pipe instance, and one thread per client reads its entries (LogEntry lines), hands them to
    /// the LogObserver and answers each with "OK".
    /// </summary>
    public class ChannelManager : IChannelManager
    {
        private string pipeName;
        /// <summary>
        /// Read without a lock by the listen loop and every serve thread. False ends the loop and
        /// silences read-failure traces during shutdown.
        /// </summary>
        private bool listen = false;
        private Thread listenThread;
        /// <summary>
        /// Channels currently being served. It is locked on itself because the listen thread adds,
        /// serve threads remove, and Stop closes.
        /// </summary>
        private ArrayList serverChannels = new ArrayList();
        private ILogObserver logObserver;

        public ChannelManager(string pipeName)
        {
            this.pipeName = pipeName;
        }

        public bool Listen
        {
            get { return listen; }
            set { listen = value; }
        }

        public ILogObserver LogObserver
        {
            get { return logObserver; }
            set { logObserver = value; }
        }

        public void Initialize()
        {
            listen = true;
            listenThread = new Thread(new ThreadStart(ListenLoop));
            listenThread.Name = "Log Pipe Listener";
            listenThread.IsBackground = true;
            listenThread.Start();
        }

        public void Stop()
        {
            listen = false;
            // The listen thread may be blocked waiting for a client, so Join could otherwise wait
            // until some other client happened to connect.
            WakeUp();
            listenThread.Join();

            lock (serverChannels)
            {
                // Iterates a copy. Each closed channel's serve thread removes it through
                // RemoveServerChannel, but only after this lock is released.
                foreach (IInterProcessConnection serverChannel in serverChannels.ToArray())
                {
                    serverChannel.Close();
                }
            }
        }

        public string HandleLogRequest(string request)
        {
            // A local copy, so a concurrent change of LogObserver to null cannot strike between
            // the check and the call. The client gets "OK" even when no observer is attached.
            ILogObserver observer = logObserver;
            if (observer != null)
            {
                observer.LogNotification(new LogEntry(request));
            }
            return "OK";
        }

        /// <summary>
        /// Connects to the pipe once, so a listen loop waiting for a client looks at Listen again.
        /// </summary>
        public void WakeUp()
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
                {
                    client.Connect(PipeConnection.ConnectTimeout);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Log Pipe WakeUp Failed " + exception.Message);
            }
        }

        public void RemoveServerChannel(object param)
        {
            IInterProcessConnection serverChannel = (IInterProcessConnection)param;
            lock (serverChannels)
            {
                serverChannels.Remove(serverChannel);
            }
            serverChannel.Dispose();
        }

        private void ListenLoop()
        {
            while (listen)
            {
                PipeConnection serverChannel = null;
                try
                {
                    // One server instance per client. MaxAllowedServerInstances lets many clients
                    // stay connected under the same pipe name.
                    serverChannel = new PipeConnection(new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances));
                    serverChannel.Connect();
                }
                catch (Exception exception)
                {
                    Trace.WriteLine("Log Pipe Listen Failed " + exception.Message);
                    if (serverChannel != null)
                    {
                        serverChannel.Dispose();
                    }
                    // Waits a second before retrying so that a lasting failure does not spin the
                    // loop.
                    Thread.Sleep(1000);
                    continue;
                }

                // A client that connected after Stop cleared listen, such as WakeUp's own
                // connection, is dropped instead of served.
                if (!listen)
                {
                    serverChannel.Dispose();
                    break;
                }

                lock (serverChannels)
                {
                    serverChannels.Add(serverChannel);
                }
                Thread channelThread = new Thread(new ParameterizedThreadStart(ServeChannel));
                channelThread.IsBackground = true;
                channelThread.Start(serverChannel);
            }
        }

        private void ServeChannel(object param)
        {
            IInterProcessConnection serverChannel = (IInterProcessConnection)param;
            try
            {
                string request;
                // Null means the client closed the pipe. Each request is answered before the next
                // read, which matches Log's SendByNamedPipe waiting for a reply.
                while ((request = serverChannel.Read()) != null)
                {
                    serverChannel.Write(HandleLogRequest(request));
                }
            }
            catch (Exception exception)
            {
                // Stop closing the channels makes Read fail, and that failure is expected rather
                // than traced.
                if (listen)
                {
                    Trace.WriteLine("Log Pipe Read Failed " + exception.Message);
                }
            }
            // Reached both on a normal end and after a failure, so every served channel leaves the
            // list and is disposed.
            RemoveServerChannel(serverChannel);
        }
    }
}

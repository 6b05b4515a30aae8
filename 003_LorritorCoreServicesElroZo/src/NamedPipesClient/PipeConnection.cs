using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    /// <summary>
    /// One named-pipe connection over System.IO.Pipes: the client end (NamedPipeClientStream) or
    /// one server instance (NamedPipeServerStream). Each message is its length (4 bytes) followed
    /// by its bytes; text is UTF-8.
    /// </summary>
    public class PipeConnection : IInterProcessConnection
    {
        /// <summary>
        /// How long a client end waits for the server in Connect, in milliseconds.
        /// </summary>
        public const int ConnectTimeout = 1000;

        private PipeStream pipeStream;
        private PipeHandle pipeHandle = new PipeHandle();

        public PipeConnection(PipeStream pipeStream)
        {
            this.pipeStream = pipeStream;
            pipeHandle.State = InterProcessConnectionState.Created;
        }

        public int NativeHandle
        {
            get { return pipeHandle.Handle.ToInt32(); }
        }

        /// <summary>
        /// A client end connects to the server; a server instance waits for a client.
        /// </summary>
        public void Connect()
        {
            try
            {
                if (pipeStream is NamedPipeClientStream)
                {
                    pipeHandle.State = InterProcessConnectionState.ConnectingToServer;
                    ((NamedPipeClientStream)pipeStream).Connect(ConnectTimeout);
                    pipeHandle.State = InterProcessConnectionState.ConnectedToServer;
                }
                else
                {
                    pipeHandle.State = InterProcessConnectionState.WaitingForClient;
                    ((NamedPipeServerStream)pipeStream).WaitForConnection();
                    pipeHandle.State = InterProcessConnectionState.ConnectedToClient;
                }
                pipeHandle.Handle = pipeStream.SafePipeHandle.DangerousGetHandle();
            }
            catch (TimeoutException exception)
            {
                pipeHandle.State = InterProcessConnectionState.Error;
                // 2 is the error for no server present
                throw new NamedPipeIOException("Named pipe not available - " + exception.Message, 2);
            }
            catch (IOException exception)
            {
                pipeHandle.State = InterProcessConnectionState.Error;
                throw new NamedPipeIOException(exception.Message);
            }
        }

        public void Close()
        {
            pipeHandle.State = InterProcessConnectionState.Closing;
            pipeStream.Close();
            pipeHandle.State = InterProcessConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The next message as text; null when the other end has closed the pipe.
        /// </summary>
        public string Read()
        {
            byte[] bytes = ReadBytes();
            return bytes != null ? Encoding.UTF8.GetString(bytes) : null;
        }

        /// <summary>
        /// The next message; null when the other end has closed the pipe.
        /// </summary>
        public byte[] ReadBytes()
        {
            pipeHandle.State = InterProcessConnectionState.Reading;
            byte[] length = ReadFully(4);
            if (length == null)
            {
                pipeHandle.State = InterProcessConnectionState.Disconnected;
                return null;
            }
            byte[] bytes = ReadFully(BitConverter.ToInt32(length, 0));
            if (bytes == null)
            {
                pipeHandle.State = InterProcessConnectionState.Error;
                throw new NamedPipeIOException("Named pipe closed in the middle of a message");
            }
            pipeHandle.State = InterProcessConnectionState.ReadData;
            return bytes;
        }

        public void Write(String text)
        {
            WriteBytes(Encoding.UTF8.GetBytes(text));
        }

        public void WriteBytes(byte[] bytes)
        {
            try
            {
                pipeHandle.State = InterProcessConnectionState.Writing;
                pipeStream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
                pipeStream.Write(bytes, 0, bytes.Length);
                pipeHandle.State = InterProcessConnectionState.Flushing;
                pipeStream.Flush();
                pipeHandle.State = InterProcessConnectionState.FlushedData;
            }
            catch (IOException exception)
            {
                pipeHandle.State = InterProcessConnectionState.Error;
                throw new NamedPipeIOException(exception.Message);
            }
        }

        public InterProcessConnectionState GetState()
        {
            return pipeHandle.State;
        }

        /// <summary>
        /// Exactly count bytes; null when the pipe ends before the first of them.
        /// </summary>
        private byte[] ReadFully(int count)
        {
            byte[] bytes = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read;
                try
                {
                    read = pipeStream.Read(bytes, offset, count - offset);
                }
                catch (IOException exception)
                {
                    pipeHandle.State = InterProcessConnectionState.Error;
                    throw new NamedPipeIOException(exception.Message);
                }
                if (read == 0)
                {
                    if (offset == 0)
                    {
                        return null;
                    }
                    pipeHandle.State = InterProcessConnectionState.Error;
                    throw new NamedPipeIOException("Named pipe closed in the middle of a message");
                }
                offset += read;
            }
            return bytes;
        }
    }
}

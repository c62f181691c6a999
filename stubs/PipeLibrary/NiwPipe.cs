// Stand-in for the maker's PipeLibrary, which these machines lack: one message a connection over
// System.IO.Pipes named pipes. Only the members that ServiceManagerApp and the stand-ins call.
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace PipeLibrary
{
    public enum PipeErrCode
    {
        SUCCESS = 0,
        TIMEOUT,
        FAILURE,
    }

    public class NiwPipe : IDisposable
    {
        public delegate void ByteHandler(byte[] bytes);

        /// <summary>Raised on the listening thread once per whole message.</summary>
        public event ByteHandler OnReceive;

        private readonly string pipeName;
        private readonly PipeOptions options;
        private readonly int maxInstances;
        private readonly Thread listener;
        private volatile bool stopped;

        /// <summary>Listens on the pipe pipeName until Dispose.</summary>
        public NiwPipe(string pipeName, bool bAsync, int maxInstances)
        {
            this.pipeName = pipeName;
            this.options = bAsync ? PipeOptions.Asynchronous : PipeOptions.None;
            this.maxInstances = maxInstances;
            listener = new Thread(Listen);
            listener.IsBackground = true;
            listener.Start();
        }

        /// <summary>
        /// The next instance listens before the connected one is read and closed: a connection
        /// waiting meanwhile would be dropped with the pipe's last instance.
        /// </summary>
        private void Listen()
        {
            NamedPipeServerStream server = null;
            while (!stopped)
            {
                try
                {
                    if (server == null)
                        server = CreateServer();
                    server.WaitForConnection();
                    NamedPipeServerStream next = CreateServer();
                    MemoryStream message = new MemoryStream();
                    using (server)
                        server.CopyTo(message);
                    server = next;
                    ByteHandler handler = OnReceive;
                    if (!stopped && handler != null && message.Length > 0)
                        handler(message.ToArray());
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("[NiwPipe] " + pipeName + " : " + ex.Message);
                    if (server != null)
                        server.Dispose();
                    server = null;
                    Thread.Sleep(100);
                }
            }
            if (server != null)
                server.Dispose();
        }

        private NamedPipeServerStream CreateServer()
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.In, maxInstances + 1, PipeTransmissionMode.Byte, options);
        }

        /// <summary>Connects to the pipe pipeName and writes bytes as one message.</summary>
        public static PipeErrCode Send(string pipeName, byte[] bytes, int timeoutMs)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    client.Connect(timeoutMs);
                    client.Write(bytes, 0, bytes.Length);
                    client.Flush();
                }
                return PipeErrCode.SUCCESS;
            }
            catch (TimeoutException)
            {
                return PipeErrCode.TIMEOUT;
            }
            catch (Exception)
            {
                return PipeErrCode.FAILURE;
            }
        }

        public void Dispose()
        {
            if (stopped)
                return;
            stopped = true;
            // Wakes the listener from WaitForConnection so that its thread ends.
            Send(pipeName, new byte[0], 200);
        }
    }
}

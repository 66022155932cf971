/*
 * Connects to a named pipe on the local machine and exchanges newline-delimited text lines with
 * the server end. Connect or ConnectAsync builds a new pipe stream wrapped with a reader and
 * writer, opens it, then starts a background loop that reads lines and raises Received for each
 * one. Send and SendAsync write through the same wrapper, so a connection must be opened before
 * either is called. The _cts field serves as the connected flag: it is set on connect and cleared
 * by Disconnect, which lets a disconnected client connect again.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace ProcessBridge
{
    public class BridgeClient
    {
        /// <summary>
        /// Holds one pipe connection with its text reader and writer; disposing it disposes only
        /// the stream.
        /// </summary>
        private class ClientItem: IDisposable
        {
            public string ID { get; } = Guid.NewGuid().ToString();
            public NamedPipeClientStream Stream { get; }
            public System.IO.StreamWriter Writer { get; }
            public System.IO.StreamReader Reader { get; }

            public ClientItem(NamedPipeClientStream stream)
            {
                Stream = stream ?? throw new ArgumentNullException();
                Writer = new System.IO.StreamWriter(stream);
                Reader = new System.IO.StreamReader(stream);
            }

            #region IDisposable Support
            private bool disposedValue = false; // 要检测冗余调用

            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        Stream.Dispose();
                    }

                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }

        #region 字段
        private ClientItem _client;
        
        /// <summary>
        /// Non-null from connect until Disconnect; the receive loop keeps its own reference, so
        /// clearing this field does not stop the loop, only cancelling the source does.
        /// </summary>
        private CancellationTokenSource _cts;
        #endregion

        #region 属性
        public string Address { get; set; }

        public bool IsConnected => _client?.Stream.IsConnected ?? false;
        #endregion

        #region 事件
        public event EventHandler<BridgeMessageReceivedEventArgs> Received;
        #endregion

        #region 方法
        /// <summary>
        /// Timeout is in milliseconds, so the default waits up to ten seconds for the server before
        /// the connect call fails.
        /// </summary>
        public async Task ConnectAsync(int timeout = 10000)
        {
            if (_cts != null) throw new System.InvalidOperationException();

            _cts = new CancellationTokenSource();
            _client = CreateNewClient();
            await _client.Stream.ConnectAsync(timeout);
            StartReceiveMessageLoop();
        }
        public void Connect(int timeout = 10000)
        {
            if (_cts != null) throw new System.InvalidOperationException();

            _cts = new CancellationTokenSource();
            _client = CreateNewClient();
            _client.Stream.Connect(timeout);
            StartReceiveMessageLoop();
        }
        public void Disconnect()
        {
            // A second call is harmless: it sees a null _cts and returns.
            if (_cts == null) return;

            var cts = _cts;
            _cts = null;
            cts.Cancel();
            _client.Dispose();
        }

        private ClientItem CreateNewClient()
        {
            // The dot names the local machine; Address is the pipe name and must be set before
            // connecting.
            var stream = new NamedPipeClientStream(".", Address, PipeDirection.InOut, PipeOptions.Asynchronous);
            return new ClientItem(stream);
        }

        private void StartReceiveMessageLoop()
        {
            Task.Run(async () => 
            {
                // Captured once, so the token this loop checks is still the one Disconnect cancels
                // after it has set _cts to null.
                var ctsCopy = _cts;

                while (!ctsCopy.Token.IsCancellationRequested)
                {
                    try
                    {
                        // Returns null at end of stream; a pending read does not observe the
                        // token, so the loop only exits after the next line, the end or a failure.
                        var msg = await _client.Reader.ReadLineAsync();

                        // Null ends the loop; an empty line while still connected is a real
                        // message and falls through to TryOnReceived.
                        if (msg == null || (string.IsNullOrWhiteSpace(msg) &&
                            !_client.Stream.IsConnected))
                        {
                            TryOnDisconnect();
                            break;
                        }

                        TryOnReceived(msg);
                    } 
                    catch
                    {
                        TryOnDisconnect();
                        break;
                    }
                }
            });
        }

        private void TryOnReceived(string message)
        {
            if (message == null) return;

            try
            {
                // Handler exceptions are swallowed so a failing subscriber cannot end the receive
                // loop.
                Received?.Invoke(this, new BridgeMessageReceivedEventArgs(message));
            }
            catch { }
        }

        private void TryOnDisconnect()
        {
            System.Console.WriteLine("连接断开了");

            try
            {
            }
            catch { }
        }


        public async Task SendAsync(string message)
        {
            await _client.Writer.WriteLineAsync(message);
            // StreamWriter buffers, so without the flush the line would not reach the pipe and the
            // peer's ReadLine would keep waiting.
            await _client.Writer.FlushAsync();
        }

        public void Send(string message)
        {
            _client.Writer.WriteLine(message);
            _client.Writer.Flush();
        }
        #endregion
    }
}

/*
 * Serves several clients over one named pipe, giving each connection its own pipe instance. A
 * background loop creates an instance, waits for a client, registers it in _srvs under a fresh
 * GUID, starts a read loop for that connection, then creates the next instance. Each line read is
 * raised through Received, and SendAsync writes either to every registered connection or to one
 * chosen by its ID. Stop cancels the shared token and disposes every registered connection, after
 * which Start can run again.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace ProcessBridge
{
    public class BridgeServer
    {
        /// <summary>
        /// One server-side pipe instance with its reader and writer; its GUID ID is the key in
        /// _srvs.
        /// </summary>
        private class ServerItem : IDisposable
        {
            public string ID { get; } = Guid.NewGuid().ToString();
            public NamedPipeServerStream Stream { get; }
            public System.IO.StreamWriter Writer { get; }
            public System.IO.StreamReader Reader { get; }

            public ServerItem(NamedPipeServerStream stream)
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
        private CancellationTokenSource _cts;

        /// <summary>
        /// Holds only connected instances: TryOnConnect adds them, and they are removed on
        /// disconnect or Stop.
        /// </summary>
        private readonly ConcurrentDictionary<string, ServerItem> _srvs = new ConcurrentDictionary<string, ServerItem>();
        #endregion

        #region 属性
        public string Address { get; set; }

        /// <summary>
        /// Passed to the pipe constructor as the maximum number of instances of this pipe name.
        /// </summary>
        public int MaxClients { get; set; } = 10;
        #endregion

        #region 事件
        public event EventHandler<BridgeMessageReceivedEventArgs> Received;
        #endregion

        #region 方法
        public void Start()
        {
            if (_cts != null) throw new InvalidOperationException();

            _cts = new CancellationTokenSource();
            WaitNewClientLoop();
        }

        public void Stop()
        {
            if (_cts != null)
            {
                var cts = _cts;
                _cts = null;
                cts.Cancel();


                // Values is read before Clear so the connections registered at that moment can
                // still be disposed.
                var servers = _srvs.Values;
                _srvs.Clear();
                foreach (var srv in servers)
                {
                    srv.Dispose();
                }
            }
        }

        private ServerItem CreateNewServer()
        {
            // If the instance limit for this pipe name is already reached, the constructor throws.
            var stream = new NamedPipeServerStream(Address, PipeDirection.InOut, MaxClients, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

            return new ServerItem(stream);
        }

        private void WaitNewClientLoop()
        {
            Task.Run(async () => 
            {
                var ctsCopy = _cts;

                while (!ctsCopy.Token.IsCancellationRequested)
                {
                    ServerItem server = null;

                    try 
                    {
                        server = CreateNewServer();
                    }
                    catch 
                    {
                        // Creation failed, for example because MaxClients instances already exist:
                        // with a limit of 10 and 10 clients connected, the loop retries each
                        // second until a connection closes.
                        await Task.Delay(1000);
                        continue;
                    }

                    try
                    {
                        // Cancellation by Stop throws here and lands in the catch, which closes
                        // this unconnected instance before the loop condition ends the loop.
                        await server.Stream.WaitForConnectionAsync(ctsCopy.Token);
                        TryOnConnect(server);
                                
                        // Starts reading on a background task and returns at once, so the next
                        // instance can be created for the following client.
                        StartReceiveMessageLoop(server);
                    }
                    catch
                    {
                        TryOnDisconnect(server);
                    }

                    server = null;
                }
            });
        }

        private void StartReceiveMessageLoop(ServerItem server)
        {
            Task.Run(async () => 
            {
                var ctsCopy = _cts;

                while (!ctsCopy.Token.IsCancellationRequested)
                {
                    try
                    {
                        var msg = await server.Reader.ReadLineAsync();

                        // Null is the end of the stream; an empty line from a still-connected
                        // client is delivered as a message.
                        if (msg == null || (string.IsNullOrWhiteSpace(msg) &&
                            !server.Stream.IsConnected))
                        {
                            TryOnDisconnect(server);
                            break;
                        }

                        TryOnReceived(server, msg);
                    } 
                    catch
                    {
                        TryOnDisconnect(server);
                        break;
                    }
                }
            });
        }

        private void TryOnConnect(ServerItem server)
        {
            System.Console.WriteLine($"[{server.ID}]上线");

            // IDs are new GUIDs, so this adds; the update delegate matters only on a repeated ID
            // and keeps the newest item.
            _srvs.AddOrUpdate(server.ID, server, (k, v)=> server);
        }

        private void TryOnReceived(ServerItem server, string message)
        {
            try
            {
                // Handlers receive only the text, not server.ID; their exceptions are swallowed to
                // keep the read loop alive.
                Received?.Invoke(this, new BridgeMessageReceivedEventArgs(message));
            }
            catch { }
        }

        private void TryOnDisconnect(ServerItem server)
        {
            System.Console.WriteLine($"[{server.ID}]下线");

            try
            {
                // Unregisters before closing, so later sends no longer find this connection.
                _srvs.TryRemove(server.ID, out var value);

                server.Stream.Close();
            }
            catch { }
        }


        public async Task SendAsync(string message)
        {
            // Writes to each registered connection in turn, awaiting each flush before the next.
            foreach (var srv in _srvs.Values)
            {
                await srv.Writer.WriteLineAsync(message);
                await srv.Writer.FlushAsync();
            }
        }

        public async Task SendAsync(string connectionID, string message)
        {
            // An unknown or already removed ID sends nothing and raises no error.
            if (_srvs.TryGetValue(connectionID, out var server))
            {
                await server.Writer.WriteLineAsync(message);
                await server.Writer.FlushAsync();
            }
        }
        #endregion

    }
}

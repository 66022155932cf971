/*
 * These tests check that BridgeServer and BridgeClient exchange text messages: a server send
 * reaches every connected client, and a client's disconnect raises no further message at the
 * server. Each Received handler pushes into a BlockingCollection. Next awaits the next item on a
 * pool thread with a timeout, so a lost message fails the test instead of hanging it. Clients
 * connect only after Start, and the finally blocks disconnect the clients and stop the server even
 * when an assertion fails.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ProcessBridge;
using Xunit;

namespace Enterprise.Tests
{
    public class ProcessBridgeTests
    {
        /// <summary>
        /// A new GUID per test, so tests never share an address.
        /// </summary>
        private static string NewPipeName() => "bridge_test_" + Guid.NewGuid().ToString("N");

        private static async Task<string> Next(BlockingCollection<string> lines)
        {
            // Waits up to 10 seconds. A timeout throws and so fails the test.
            return await Task.Run(() => lines.TryTake(out var line, 10000) ? line : throw new TimeoutException());
        }

        [Fact]
        public async Task BroadcastReachesEveryClient()
        {
            var server = new BridgeServer { Address = NewPipeName() };
            var first = new BridgeClient { Address = server.Address };
            var second = new BridgeClient { Address = server.Address };
            var atFirst = new BlockingCollection<string>();
            var atSecond = new BlockingCollection<string>();
            var atServer = new BlockingCollection<string>();
            first.Received += (s, e) => atFirst.Add(e.Message);
            second.Received += (s, e) => atSecond.Add(e.Message);
            server.Received += (s, e) => atServer.Add(e.Message);
            server.Start();
            try
            {
                await first.ConnectAsync();
                await second.ConnectAsync();
                // A line from each proves both connections are registered before the broadcast.
                await first.SendAsync("1");
                await second.SendAsync("2");
                // The two connections may deliver in either order, so the messages are sorted
                // before comparing.
                Assert.Equal(new[] { "1", "2" }, new[] { await Next(atServer), await Next(atServer) }.OrderBy(m => m));
                await server.SendAsync("all");
                Assert.Equal("all", await Next(atFirst));
                Assert.Equal("all", await Next(atSecond));
            }
            finally
            {
                first.Disconnect();
                second.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public async Task ClosedClientRaisesNoNullMessage()
        {
            var server = new BridgeServer { Address = NewPipeName() };
            var client = new BridgeClient { Address = server.Address };
            var atServer = new BlockingCollection<string>();
            server.Received += (s, e) => atServer.Add(e.Message);
            server.Start();
            try
            {
                await client.ConnectAsync();
                await client.SendAsync("bye");
                Assert.Equal("bye", await Next(atServer));
                client.Disconnect();
                // Gives the server time to see the closed connection before the test checks that
                // nothing else arrived.
                await Task.Delay(500);
                // The ?? shows a null message as <null> in the failure text.
                Assert.False(atServer.TryTake(out var extra, 500), "unexpected message: " + (extra ?? "<null>"));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}

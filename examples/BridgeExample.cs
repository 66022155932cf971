/*
 * Sends one JSON error report from a client to a server over a newly named pipe, then sends one
 * reply back the other way. Each Received handler sets an event, and the main thread waits up to
 * ten seconds on each event in turn. The return value is the exit code: 1 when either line fails
 * to arrive in time, 0 when both arrive.
 */
using System;
using System.Threading;
using Newtonsoft.Json;
using ProcessBridge;
using ProcessBridge.Models;

namespace Examples
{
    /// <summary>
    /// bridge: a server and a client on one pipe exchange one line each way.
    /// </summary>
    internal static class BridgeExample
    {
        public static int Run(string[] args)
        {
            // A new GUID in every pipe name keeps two runs of the example from meeting on the same
            // pipe.
            var pipe = "camory_bridge_example_" + Guid.NewGuid().ToString("N");
            var server = new BridgeServer { Address = pipe };
            var client = new BridgeClient { Address = pipe };
            var atServer = new ManualResetEventSlim();
            var atClient = new ManualResetEventSlim();

            server.Received += (s, e) =>
            {
                Console.WriteLine("server received: " + e.Message);
                atServer.Set();
            };
            client.Received += (s, e) =>
            {
                Console.WriteLine("client received: " + e.Message);
                atClient.Set();
            };

            server.Start();
            client.Connect();
            var report = new ErrorReportArgs { AppName = "CamoryPDF", ErrorStr = "example error" };
            // The line is nested JSON: the report is serialized into a string, and that string
            // becomes Args inside the serialized ProcessData envelope.
            var data = new ProcessData { Command = ErrorReportArgs.Command, Args = JsonConvert.SerializeObject(report) };
            client.Send(JsonConvert.SerializeObject(data));
            if (!atServer.Wait(10000)) return 1;

            // Wait blocks until the send task ends, so the timed wait below starts only after the
            // reply has been handed to the pipe.
            server.SendAsync("received " + data.Command).Wait();
            if (!atClient.Wait(10000)) return 1;

            client.Disconnect();
            server.Stop();
            return 0;
        }
    }
}

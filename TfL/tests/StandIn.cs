/*
 * Gives each test its own TrackerNetServer and data folder. The constructor copies the data folder
 * next to the test binaries into a new temp folder, takes a free loopback port, starts the server
 * there and builds a TrackerNet on the same URL. Dispose stops the server and deletes the copy, so
 * a test that edits a file does not affect the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TfL.Tests
{
    /// <summary>
    /// The TrackerNet stand-in on a free loopback port, serving its own copy of the sample data.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly TrackerNetServer.TrackerNetServer _server;

        public StandIn()
        {
            Data = Path.Combine(Path.GetTempPath(), "trackernet-" + Guid.NewGuid());
            var sample = Path.Combine(AppContext.BaseDirectory, "data");
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(Data, Path.GetRelativePath(sample, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Port 0 makes the OS choose a port. The probe is stopped at once so that HttpListener
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var url = string.Format("http://127.0.0.1:{0}/TrackerNet/", port);
            _server = new TrackerNetServer.TrackerNetServer(url, Data);
            _server.Start();
            TrackerNet = new TrackerNet(url, "http://webservices.lul.co.uk/");
        }

        public string Data { get; private set; }

        public TrackerNet TrackerNet { get; private set; }

        /// <summary>
        /// Subscribes, polls, waits for count values, then a little longer to see that no more come.
        /// </summary>
        public static List<T> Receive<T>(IObservable<T> feed, int count, Action poll)
        {
            var received = new List<T>();
            var enough = new ManualResetEventSlim();
            using (feed.Subscribe(value =>
            {
                lock (received)
                {
                    received.Add(value);
                    // The >= test keeps collecting values after count is reached, so surplus
                    // values are still returned.
                    if (received.Count >= count) enough.Set();
                }
            }))
            {
                poll();
                Assert.True(enough.Wait(TimeSpan.FromSeconds(10)), "timed out waiting for the feed");
                // The extra 300 ms gives surplus values time to arrive so callers can see them.
                // The subscription ends when the using block is left.
                Thread.Sleep(300);
                lock (received) return received.ToList();
            }
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}

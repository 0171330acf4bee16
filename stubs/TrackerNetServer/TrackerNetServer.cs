// Stand-in for the TrackerNet server, which cannot be reached from here. It answers the
// requests that the TfL feeds make from the XML files in a data folder, read again on each
// request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace TrackerNetServer
{
    public class TrackerNetServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _data;
        private readonly int _prefixSegments;
        private volatile bool _stopped;

        public TrackerNetServer(string prefix, string data)
        {
            _listener.Prefixes.Add(prefix);
            _data = data;
            _prefixSegments = Segments(new Uri(prefix)).Length;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: TrackerNetServer URL-PREFIX DATA-FOLDER");
                Environment.Exit(2);
            }
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            using (var server = new TrackerNetServer(args[0], args[1]))
            {
                server.Start();
                Console.WriteLine("TrackerNet stand-in on {0}, data from {1}; Ctrl+C stops it", args[0], args[1]);
                stop.WaitOne();
            }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (!_stopped)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = _listener.GetContext();
                    }
                    catch (Exception) when (_stopped)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Close();
        }

        private static string[] Segments(Uri url)
        {
            return url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
        }

        private void Answer(HttpListenerContext context)
        {
            var document = Document(Segments(context.Request.Url).Skip(_prefixSegments).ToArray());
            var response = context.Response;
            if (document == null)
            {
                response.StatusCode = 404;
            }
            else
            {
                var body = Encoding.UTF8.GetBytes(document);
                response.ContentType = "text/xml; charset=utf-8";
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }

        /// <summary>
        /// LineStatus and StationStatus, each with IncidentsOnly, and PredictionSummary/{code};
        /// null for any other path.
        /// </summary>
        private string Document(string[] path)
        {
            if (path.Length == 2 && path[0] == "PredictionSummary")
            {
                var file = Path.Combine(_data, "PredictionSummary", path[1] + ".xml");
                return File.Exists(file) ? File.ReadAllText(file) : "<ROOT/>";
            }
            if (path.Length == 0 || (path[0] != "LineStatus" && path[0] != "StationStatus"))
            {
                return null;
            }
            var status = Path.Combine(_data, path[0] + ".xml");
            if (path.Length == 1)
            {
                return File.ReadAllText(status);
            }
            if (path.Length > 2 || path[1] != "IncidentsOnly")
            {
                return null;
            }
            var doc = XDocument.Load(status);
            var ns = doc.Root.Name.Namespace;
            doc.Root.Elements()
                .Where(entry => (string)entry.Element(ns + "Status")?.Attribute("CssClass") == "GoodService")
                .Remove();
            return doc.ToString();
        }
    }
}

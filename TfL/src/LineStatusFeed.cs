/*
 * Wraps a TrackerNetFeed of line status lists and attaches DecodeResponse to that feed's
 * DecodeResponse event. DecodeResponse deserializes each WebResponse into LineStatus objects and
 * pushes them back through the same wrapped feed. The other members forward to the wrapped feed.
 * The constructor appends /LineStatus to the URL, and each read of IncidentsOnly appends
 * /IncidentsOnly to this same object.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reactive.Subjects;
using System.Threading;
using System.Xml.Serialization;

namespace TfL
{
    /// <summary>
    /// The line status counterpart of StationStatusFeed.
    /// </summary>
    public class LineStatusFeed : ILineStatusFeed
    {
        private readonly TrackerNetFeed<List<LineStatus>> _feed;

        public LineStatusFeed(string url, string ns)
        {
            _feed = new TrackerNetFeed<List<LineStatus>>(url, ns);
            _feed.DecodeResponse += DecodeResponse;

            // Url forwards to _feed.Url, so the suffix goes onto the URL the wrapped feed was
            // built with.
            Url += "/LineStatus";
        }

        public LineStatusFeed IncidentsOnly
        {
            get
            {
                Url += "/IncidentsOnly";

                return this;
            }
        }

        private void DecodeResponse(WebResponse response)
        {
            var ser = new XmlSerializer(typeof (List<LineStatus>), Ns);

            if (response != null)
            {
                // Subscribers get null first and then the list; LineStatusViewModel clears its
                // rows on the null.
                OnNext(null);

                var lineStatus = (List<LineStatus>) ser.Deserialize(response.GetResponseStream());

                OnNext(lineStatus);
            }
        }

        public string Ns
        {
            get { return _feed.Ns; }
        }

        public string Url
        {
            get { return _feed.Url; }
            set { _feed.Url = value; }
        }

        public void OnCompleted()
        {
            _feed.OnCompleted();
        }

        public void OnError(Exception error)
        {
            _feed.OnError(error);
        }

        public void OnNext(List<LineStatus> value)
        {
            _feed.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<List<LineStatus>> observer)
        {
            return _feed.Subscribe(observer);
        }

        public ISubject<List<LineStatus>> Poll()
        {
            return _feed.Poll();
        }

        public ISubject<List<LineStatus>> Poll(CancellationToken token, int period)
        {
            return _feed.Poll(token, period);
        }

        /// <summary>
        /// Only the handler is detached here; the wrapped feed itself is left as it is.
        /// </summary>
        public void Dispose()
        {
            _feed.DecodeResponse -= DecodeResponse;
        }
    }
}

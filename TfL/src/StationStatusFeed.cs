/*
 * Fetches lists of station statuses through an inner generic TrackerNet feed. The constructor
 * appends /StationStatus to the given URL and hooks DecodeResponse to the inner feed's response
 * event. Each Poll then issues one request whose body is deserialized with the feed's namespace
 * and pushed to subscribers by the inner subject. Subscription, polling and the observer calls all
 * pass through to that inner feed, and Dispose unhooks the decoder.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reactive.Subjects;
using System.Threading;
using System.Xml.Serialization;

namespace TfL
{
    public class StationStatusFeed : IStationStatusFeed
    {
        private readonly TrackerNetFeed<List<StationStatus>> _feed;

        public StationStatusFeed(string url, string ns)
        {
            _feed = new TrackerNetFeed<List<StationStatus>>(url, ns);
            _feed.DecodeResponse += DecodeResponse;

            Url += "/StationStatus";
        }

        public StationStatusFeed IncidentsOnly
        {
            get
            {
                // Each read appends the segment again, so two reads give
                // .../StationStatus/IncidentsOnly/IncidentsOnly.
                Url += "/IncidentsOnly";

                return this;
            }
        }

        private void DecodeResponse(WebResponse response)
        {
            var ser = new XmlSerializer(typeof (List<StationStatus>), Ns);

            if (response != null)
            {
                // Subscribers receive a null before each decoded list, so they must accept null
                // values.
                OnNext(null);

                var stationStatus = (List<StationStatus>) ser.Deserialize(response.GetResponseStream());

                OnNext(stationStatus);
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

        public void OnNext(List<StationStatus> value)
        {
            _feed.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<List<StationStatus>> observer)
        {
            return _feed.Subscribe(observer);
        }

        public ISubject<List<StationStatus>> Poll()
        {
            return _feed.Poll();
        }

        public ISubject<List<StationStatus>> Poll(CancellationToken token, int period)
        {
            return _feed.Poll(token, period);
        }

        public void Dispose()
        {
            _feed.DecodeResponse -= DecodeResponse;
        }
    }
}

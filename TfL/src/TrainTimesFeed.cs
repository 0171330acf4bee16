/*
 * Polls one line's train predictions through an inner TrackerNetFeed. The constructor appends the
 * line's code to the inner feed's URL and hooks DecodeResponse onto it. Each web response is then
 * parsed into TrainTimesForStation items, which are pushed through the inner subject to
 * subscribers. Every subject, URL and polling member simply forwards to the inner feed.
 */
using System;
using System.Net;
using System.Xml.XPath;
using System.Reactive.Subjects;

namespace TfL
{
    public class TrainTimesFeed : ITrainTimesFeed
    {
        readonly TrackerNetFeed<TrainTimesForStation> _feed;
        readonly string _line = string.Empty;

        public TrainTimesFeed(string url, string ns, string line)
        {
            _feed = new TrackerNetFeed<TrainTimesForStation>(url, ns);
            _feed.DecodeResponse += DecodeResponse;
            _line = line;

            // Goes through the Url property, so it changes the inner feed's URL; "Jubilee" appends
            // "/PredictionSummary/J". A line with no code leaves the path ending in
            // "/PredictionSummary/".
            Url += string.Format("/PredictionSummary/{0}", LineCodes.FromName(line));
        }
        /// <summary>
        /// Parses the whole response stream and emits one OnNext per station result, tagging each
        /// with the line name given at construction.
        /// </summary>
        void DecodeResponse(WebResponse response)
        {
            TrainTimes trainTimes = new TrainTimes(_line);

            foreach (var result in trainTimes.Parse(response.GetResponseStream()))
            {
                OnNext(result);
            }
        }

        public override string ToString()
        {
            return string.Format("{0}", _line);
        }

        #region ITrackerNetFeed<TrainTimesForStation> Members

        public string Ns { get { return _feed.Ns; } }

        public string Url { get { return _feed.Url; } set { _feed.Url = value; } }

        #endregion

        #region ISubject<TrainTimesForStation> Members

        public void OnCompleted()
        {
            _feed.OnCompleted();
        }

        public void OnError(Exception error)
        {
            _feed.OnError(error);
        }

        public void OnNext(TrainTimesForStation value)
        {
            _feed.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<TrainTimesForStation> observer)
        {
            return _feed.Subscribe(observer);
        }

        #endregion

        #region ITrackerNetFeedPoller<TrainTimesForStation> Members

        public ISubject<TrainTimesForStation> Poll()
        {
            return _feed.Poll();
        }

        public ISubject<TrainTimesForStation> Poll(System.Threading.CancellationToken token, int period)
        {
            return _feed.Poll(token, period);
        }

        #endregion
    }
}

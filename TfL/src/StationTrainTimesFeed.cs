/*
 * Combines one train-times feed per line code into a single stream of train times for one station,
 * matched by exact name. Poll subscribes filtered views of every line feed to OnNext, which
 * forwards each match to this object's own subject under a lock, then triggers each line's
 * request. The periodic overload starts each line's repeating poll instead. Each poll first
 * disposes the previous poll's subscriptions. Station changes the name, and because the filter
 * reads Name as each value arrives, the new name also applies to polls already running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace TfL
{
    public class StationTrainTimesFeed : IDisposable, IStationTrainTimesFeed
    {
        private readonly Subject<TrainTimesForStation> _subject = new Subject<TrainTimesForStation>();
        private readonly List<IDisposable> _subscribers = new List<IDisposable>();
        private readonly List<TrainTimesFeed> _lineStationTrainTimes = new List<TrainTimesFeed>();

        private string _station;

        public StationTrainTimesFeed(string url, string ns, string station)
        {
            _station = station;

            // One feed per entry of LineCodes.Names, so a station served by several lines gets
            // values from each of those feeds.
            foreach (var line in LineCodes.Names)
            {
                _lineStationTrainTimes.Add(
                    new TrainTimesFeed(url, ns, line));
            }
        }

        public IStationTrainTimesFeed Station(string station)
        {
            _station = station;

            return this;
        }

        public string Name
        {
            get { return _station; }
        }

        public void OnCompleted()
        {
            _subject.OnCompleted();
        }

        public void OnError(Exception error)
        {
            _subject.OnError(error);
        }

        public void OnNext(TrainTimesForStation value)
        {
            // Every forwarded value is also written to debug output.
            Debug.WriteLine(value);

            // Each line's responses come on their own thread; observers get one value at a time.
            lock (_subject)
                _subject.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<TrainTimesForStation> observer)
        {
            return _subject.Subscribe(observer);
        }

        public ISubject<TrainTimesForStation> Poll()
        {
            _subscribers.ForEach(d => d.Dispose());
            _subscribers.Clear();

            foreach (var lineFeed in _lineStationTrainTimes)
            {
                // Exact match, as in the periodic Poll, so no other station whose name contains
                // this one is included.
                var trains = lineFeed
                    .Where(t => t.Name == Name);

                // Subscribed before polling, so a quick response is not lost.
                _subscribers.Add(trains.Subscribe(OnNext));
                lineFeed.Poll();
            }

            return this;
        }

        public ISubject<TrainTimesForStation> Poll(CancellationToken token, int period)
        {
            // Dispose the previous poll's subscriptions, as the single Poll does.
            _subscribers.ForEach(d => d.Dispose());
            _subscribers.Clear();

            foreach (var observable in _lineStationTrainTimes
                .Select(lineFeed => lineFeed.Poll(token, period)
                    .Where(t => t.Name == Name)))
            {
                _subscribers.Add(observable.Subscribe(OnNext));
            }

            return this;
        }

        /// <summary>
        /// Only this object's subscriptions to the line feeds are dropped; the subject is not
        /// completed, so observers receive no OnCompleted.
        /// </summary>
        public void Dispose()
        {
            foreach (var subscriber in _subscribers)
            {
                subscriber.Dispose();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace TfL
{
    /// <summary>
    /// Projects every train entry from all lines into StationName and publishes each station name
    /// once.
    /// </summary>
    public class StationNameFeed : IStationNameFeed
    {
        private readonly Subject<StationName> _subject = new Subject<StationName>();
        private readonly List<IDisposable> _subscribers = new List<IDisposable>();
        private readonly List<TrainTimesFeed> _lineStationTrainTimes = new List<TrainTimesFeed>();
        private List<string> _names = new List<string>();

        public StationNameFeed(string url, string ns)
        {
            foreach (var line in LineCodes.Names)
            {
                _lineStationTrainTimes.Add(
                    new TrainTimesFeed(url, ns, line));
            }
        }

        public void OnCompleted()
        {
            _subject.OnCompleted();
        }

        public void OnError(Exception error)
        {
            _subject.OnError(error);
        }

        public void OnNext(StationName value)
        {
            // Deduplicates by Name alone. A station with the same name on another line, or with a
            // different code, is dropped, and the first arrival wins. Each line's responses come
            // on their own thread, so names are taken one at a time.
            lock (_names)
            {
                if (_names.Contains(value.Name))
                    return;

                _names.Add(value.Name);

                _subject.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<StationName> observer)
        {
            return _subject.Subscribe(observer);
        }

        public ISubject<StationName> Poll()
        {
            // Clearing allows every name to be published again by this poll. The previous poll's
            // subscriptions are disposed, so they do not accumulate.
            _names.Clear();
            _subscribers.ForEach(d => d.Dispose());
            _subscribers.Clear();

            foreach (var lineFeed in _lineStationTrainTimes)
            {
                var names = lineFeed
                    .Select(t => new StationName
                    {
                        Code = t.Code,
                        Name = t.Name,
                        Line = t.Line
                    });

                _subscribers.Add(names.Subscribe(OnNext));
                lineFeed.Poll();
            }

            return this;
        }

        public ISubject<StationName> Poll(CancellationToken token, int period)
        {
            // Cleared only once, at the start. Names published in one round of the periodic poll
            // are suppressed in every later round.
            _names.Clear();
            _subscribers.ForEach(d => d.Dispose());
            _subscribers.Clear();

            foreach (var lineFeed in _lineStationTrainTimes)
            {
                var names = lineFeed.Poll(token, period)
                    .Select(t => new StationName
                    {
                        Code = t.Code,
                        Name = t.Name,
                        Line = t.Line
                    });

                _subscribers.Add(names.Subscribe(OnNext));
            }

            return this;
        }

        public void Dispose()
        {
            foreach (var subscriber in _subscribers)
            {
                subscriber.Dispose();
            }
        }
    }
}

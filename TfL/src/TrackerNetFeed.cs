using System;
using System.Collections.Generic;
using System.Net;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace TfL
{
    /// <summary>
    /// Wraps a Subject so a single object can both issue HTTP requests and publish results. Poll
    /// only fetches the response and hands it to the DecodeResponse handlers, which are expected to
    /// decode it and push values through OnNext.
    /// </summary>
    public class TrackerNetFeed<T> : ISubject<T>, ITrackerNetFeedPoller<T>, ITrackerNetFeed<T>
    {
        private readonly Subject<T> _subject = new Subject<T>();

        /// <summary>
        /// Starts as a no-op rather than null, so Poll can subscribe it even when no handler is
        /// attached.
        /// </summary>
        public event Action<WebResponse> DecodeResponse = response => { };

        public TrackerNetFeed(string url, string ns)
        {
            Url = url;
            Ns = ns;
        }

        public string Ns { get; private set; }
        public string Url { get; set; }

        public void OnCompleted()
        {
            _subject.OnCompleted();
        }

        public void OnError(Exception error)
        {
            _subject.OnError(error);
        }

        public void OnNext(T value)
        {
            _subject.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return _subject.Subscribe(observer);
        }

        public ISubject<T> Poll()
        {
            var request = (HttpWebRequest)WebRequest.Create(Url);

            var asyncFunc = Observable.FromAsyncPattern<WebResponse>(
                request.BeginGetResponse, request.EndGetResponse);

            var asyncObservable = asyncFunc();

            // This passes the delegate as it is right now. Handlers added after this call do not
            // receive this response. A failed request is dropped rather than thrown on the
            // response thread; a periodic poll tries again in its next round.
            asyncObservable.Subscribe(DecodeResponse, error => { });

            return this;
        }

        public ISubject<T> Poll(CancellationToken token, int period)
        {
            // LongRunning because the loop holds its thread until cancellation. Poll returns at
            // once.
            Task.Factory.StartNew(() =>
            {
                while (!token.IsCancellationRequested)
                {
                    Poll();
                    // Period is in milliseconds. The wait ends early when the token is cancelled,
                    // so stopping does not wait out the full period.
                    token.WaitHandle.WaitOne(period);
                }
            }, TaskCreationOptions.LongRunning);

            return this;
        }
    }
}

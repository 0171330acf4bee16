/*
 * Keeps the line status panel's rows in step with a line status feed. The feed constructor
 * subscribes to the feed and starts its repeating poll. Each value the feed sends is handled on
 * the UI thread: the rows are cleared and, for a list, one SingleLineStatusViewModel is added per
 * status. Cleanup cancels the polling token and ends the subscription. The parameterless
 * constructor leaves the rows empty and starts nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using TfL;

namespace Tfl.Controls.WPF.ViewModel
{
    /// <summary>
    /// View model for the line status panel: one row per line, replaced on each update of the
    /// feed, which is polled every 30 seconds.
    /// </summary>
    public class LineStatusViewModel : ViewModelBase
    {
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private IDisposable _subscriber;
        private string _title = string.Empty;
        private ObservableCollection<SingleLineStatusViewModel> _lineStatuses;

        public LineStatusViewModel()
        {
            _lineStatuses = new ObservableCollection<SingleLineStatusViewModel>();
        }

        public LineStatusViewModel(ILineStatusFeed feed)
            : this()
        {
            Title = "Line Status";
            // Subscribing before polling means the first round cannot arrive before anyone is
            // listening.
            _subscriber = feed.Subscribe(OnNextLineStatus);
            // Polls every 30000 ms, and the polling stops when Cleanup cancels _tokenSource.
            feed.Poll(_tokenSource.Token, 30000);
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public ObservableCollection<SingleLineStatusViewModel> LineStatuses
        {
            get { return _lineStatuses; }
            set
            {
                _lineStatuses = value;
                RaisePropertyChanged(() => LineStatuses);
            }
        }

        private void OnNextLineStatus(List<LineStatus> statuses)
        {
            // The feed sends null before each list, which clears the rows.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // The clear runs for null and for a list alike, so each list replaces the rows
                // instead of adding to them.
                LineStatuses.Clear();
                if (statuses == null)
                {
                    return;
                }
                foreach (var status in statuses)
                {
                    // Color holds the ToString text of the Color that ToColor returns, not the
                    // Color itself.
                    LineStatuses.Add(new SingleLineStatusViewModel
                    {
                        Line = status.Line.Name,
                        Color = LineCodes.ToColor(status.Line.Name).ToString(),
                        Status = status.Status.Description,
                        Description = status.StatusDetails
                    });
                }
            });
        }

        public override void Cleanup()
        {
            base.Cleanup();
            _tokenSource.Cancel();
            // _subscriber is null when the parameterless constructor was used.
            if (_subscriber != null)
            {
                _subscriber.Dispose();
            }
        }
    }
}

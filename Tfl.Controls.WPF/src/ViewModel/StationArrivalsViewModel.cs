/*
 * Polls train arrivals for a chosen station and keeps a list of station names to choose from. The
 * feeds constructor subscribes to the names feed at once, and each name is merged into a sorted
 * Names list on the UI thread. Start, run by StartCommand, ends any earlier subscription, empties
 * Times and subscribes to the chosen station's polled arrivals. Each result adds one
 * PlatformViewModel per platform through DispatcherHelper, and a null result empties Times.
 * Cleanup disposes the arrival subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using TfL;
using System.Reactive.Linq;

namespace Tfl.Controls.WPF.ViewModel
{
    public class StationArrivalsViewModel : ViewModelBase
    {
        private readonly IStationTrainTimesFeed _feed;
        private CancellationTokenSource _tokenSource;
        private List<string> _names;
        private IDisposable _subscriber;
        private ObservableCollection<PlatformViewModel> _times;
        private string _station = string.Empty;

        public StationArrivalsViewModel()
        {
            // The command can run only while Station is non-empty.
            StartCommand = new RelayCommand(Start, () => !string.IsNullOrEmpty(Station));
            _times = new ObservableCollection<PlatformViewModel>();
            _times.CollectionChanged += TimesCollectionChanged;
            _names = new List<string>();
            _tokenSource = new CancellationTokenSource();
        }

        public System.Windows.Input.ICommand StartCommand { get; set; }

        public StationArrivalsViewModel(IStationTrainTimesFeed feed, IStationNameFeed namesFeed)
            : this()
        {
            _feed = feed;
            // Names start empty and grow as the names feed reports each one.
            namesFeed.Poll().Subscribe(OnNextStationName);
        }

        private void TimesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => Times);
        }

        public string Station { get { return _station; }
            set 
            {
                _station = value;
                RaisePropertyChanged(() => Station);
            }
        }

        public List<string> Names
        {
            get { return _names; }
            set
            {
                _names = value;
                RaisePropertyChanged(() => Names);
            }
        }

        public ObservableCollection<PlatformViewModel> Times
        {
            get { return _times; }
            set
            {
                _times = value;
                RaisePropertyChanged(() => Times);
            }
        }

        private void Stop()
        {
            if (_tokenSource != null)
            {
                _tokenSource.Cancel();
            }
            if (_subscriber != null)
            {
                _subscriber.Dispose();
            }
            // This runs on the caller's thread, so Times is empty before the next subscription can
            // deliver results.
            _times.Clear();
        }

        private void Start()
        {
            // Stopping first keeps arrivals for the previous station from mixing with the new
            // one's.
            Stop();

            _tokenSource = new CancellationTokenSource();
            // Station is non-empty here when Start runs through StartCommand, whose check requires
            // it.
            _subscriber = _feed.Station(Station)
                               .Poll()
                               .Subscribe(OnNextArrival);
        }

        private void OnNextArrival(TrainTimesForStation arrivals)
        {
            // A null poll result is taken as no arrivals, so Times is emptied.
            if (arrivals == null)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => _times.Clear());
                return;
            }

            // Entries are only added here; Times is emptied only by Stop or a null result. For
            // example, a result with two platforms adds two PlatformViewModels.
            foreach (var platform in arrivals.Platforms)
            {
                var vm = new PlatformViewModel
                             {
                                 Line = arrivals.Line,
                                 Platform = platform.Name,
                                 Arrivals =
                                     new ObservableCollection<TrainArrivalViewModel>(platform.Trains.ConvertAll(
                                         arrival => new TrainArrivalViewModel
                                                        {
                                                            Destination = arrival.Destination,
                                                            TimeToArrival = arrival.TimeToStation
                                                        }))
                             };

                // vm is declared inside the loop, so each queued add captures its own view model.
                DispatcherHelper.CheckBeginInvokeOnUI(() => _times.Add(vm));
            }
        }

        private void OnNextStationName(StationName name)
        {
            // Names come on the feed's threads. A new sorted list replaces Names on the UI thread,
            // so the picker is told of each name.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // For example, Names of ["Bank", "Victoria"] plus "Angel" becomes ["Angel",
                // "Bank", "Victoria"]; a name reported twice is listed twice.
                var names = new List<string>(Names) { name.Name };
                names.Sort();
                Names = names;
            });
        }

        public override void Cleanup()
        {
            base.Cleanup();
            if (_subscriber != null)
            {
                _subscriber.Dispose();
            }
            // _tokenSource is set in the constructor and again in Start, so it is never null here.
            _tokenSource.Cancel();
        }
    }
}

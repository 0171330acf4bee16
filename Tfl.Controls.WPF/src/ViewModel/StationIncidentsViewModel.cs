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
    /// View model for the station incidents panel: one row per station with an incident,
    /// replaced on each update of the IncidentsOnly feed, which is polled every 30 seconds.
    /// </summary>
    public class StationIncidentsViewModel : ViewModelBase
    {
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private IDisposable _subscriber;
        private string _title = string.Empty;
        private ObservableCollection<StationIncidentViewModel> _incidents;

        public StationIncidentsViewModel()
        {
            _incidents = new ObservableCollection<StationIncidentViewModel>();
        }

        public StationIncidentsViewModel(IStationStatusFeed feed)
            : this()
        {
            Title = "Station Incidents";
            // Each read of IncidentsOnly appends to the feed's Url, so it is read once.
            var incidents = feed.IncidentsOnly;
            _subscriber = incidents.Subscribe(OnNextStationStatus);
            incidents.Poll(_tokenSource.Token, 30000);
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

        public ObservableCollection<StationIncidentViewModel> Incidents
        {
            get { return _incidents; }
            set
            {
                _incidents = value;
                RaisePropertyChanged(() => Incidents);
            }
        }

        private void OnNextStationStatus(List<StationStatus> statuses)
        {
            // The feed sends null before each list, which clears the rows.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Incidents.Clear();
                if (statuses == null)
                {
                    return;
                }
                foreach (var status in statuses)
                {
                    Incidents.Add(new StationIncidentViewModel
                    {
                        Name = status.Station.Name,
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
            if (_subscriber != null)
            {
                _subscriber.Dispose();
            }
        }
    }
}

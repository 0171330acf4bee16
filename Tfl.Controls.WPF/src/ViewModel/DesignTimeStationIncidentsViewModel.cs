/*
 * Sets a sample title and one sample incident on a station-incidents view model, with no feed
 * behind it.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;

namespace Tfl.Controls.WPF.ViewModel
{
    public class DesignTimeStationIncidentsViewModel : StationIncidentsViewModel
    {
        public DesignTimeStationIncidentsViewModel() : base()
        {
            this.Title = "Design Time";
            // A new collection holding the one sample incident is assigned outright.
            this.Incidents = new ObservableCollection<StationIncidentViewModel>
            {
                new
                    StationIncidentViewModel {Description = "description", Name = "Victoria", Status = "Broken"}
            };
        }
    }
}

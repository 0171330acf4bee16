/*
 * Fills a station-arrivals view model with fixed sample data and no feed: a station, three names
 * and one platform with a single train.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Tfl.Controls.WPF.ViewModel
{
    public class DesignTimeStationArrivalsViewModel : StationArrivalsViewModel
    {
        public DesignTimeStationArrivalsViewModel()
        {
            // A non-empty Station makes StartCommand's check pass.
            this.Station = "Victoria - design time";
            this.Names = new List<string>
            {
                "Vict",
                "Bank",
                "London Bridge"
            };
            this.Times = new ObservableCollection<PlatformViewModel>
            {
                new PlatformViewModel
                {
                    // Setting Line also sets the platform's Color through LineCodes.ToColor.
                    Line = "Victoria",
                    Platform = "Westbound",
                    Arrivals = new ObservableCollection<TrainArrivalViewModel>
                    {
                        new TrainArrivalViewModel
                        {
                             Destination = "Brixton",
                             TimeToArrival = new System.TimeSpan(0, 4, 30)
                        }
                    }
                }
            };
        }
    }
}

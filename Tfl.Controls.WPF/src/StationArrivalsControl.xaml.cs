using System.Windows.Controls;
using GalaSoft.MvvmLight.Threading;
using Tfl.Controls.WPF.ViewModel;

namespace Tfl.Controls.WPF
{
    public partial class StationArrivalsControl : UserControl
    {
        public StationArrivalsControl()
        {
            InitializeComponent();
            // The view model marshals through DispatcherHelper, which needs the UI thread first.
            DispatcherHelper.Initialize();
            // Unlike the other panels, the client is built with its parameterless constructor.
            var tfl = new TfL.TrackerNet();
            // Station names stream from StationNames. Start asks this feed for the chosen station.
            this.DataContext = new StationArrivalsViewModel(tfl.StationArrivals(""), tfl.StationNames);
        }
    }
}

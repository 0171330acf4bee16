using System.Windows.Controls;
using GalaSoft.MvvmLight.Threading;
using Tfl.Controls.WPF.ViewModel;

namespace Tfl.Controls.WPF {
	
	
	public partial class StationIncidentsControl : UserControl {
		
		public StationIncidentsControl() {
			this.InitializeComponent();
			// The view model marshals through DispatcherHelper, which needs the UI thread first.
			DispatcherHelper.Initialize();
		    // Uses the same two base addresses as the line status panel.
		    var tfl = new TfL.TrackerNet("http://cloud.tfl.gov.uk/TrackerNet/", "http://webservices.lul.co.uk/");
			this.DataContext = new StationIncidentsViewModel(tfl.StationStatus);
		}
	}
}

using System.Windows.Controls;
using GalaSoft.MvvmLight.Threading;
using Tfl.Controls.WPF.ViewModel;

namespace Tfl.Controls.WPF {
	
	public partial class LineStatusControl : UserControl {
		public LineStatusControl() {
			this.InitializeComponent();
			// The view model marshals through DispatcherHelper, which needs the UI thread first.
			DispatcherHelper.Initialize();
            // Binds the panel to the line status feed of a client built from two service base
            // addresses.
            this.DataContext = new LineStatusViewModel(new TfL.TrackerNet("http://cloud.tfl.gov.uk/TrackerNet/", "http://webservices.lul.co.uk/").LineStatus);
		}
	}
}

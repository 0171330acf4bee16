using System.Windows.Controls;
using Tfl.Controls.WPF.ViewModel;

namespace Tfl.Controls.WPF {
	
	public partial class LineStatusControl : UserControl {
		public LineStatusControl() {
			this.InitializeComponent();
            // Binds the panel to the line status feed of a client built from two service base
            // addresses.
            this.DataContext = new LineStatusViewModel(new TfL.TrackerNet("http://cloud.tfl.gov.uk/TrackerNet/", "http://webservices.lul.co.uk/").LineStatus);
		}
	}
}

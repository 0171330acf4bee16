/*
 * Holds one platform's line, name, colour and train arrivals for binding; a change to the arrivals
 * list, or a new list, raises PropertyChanged for Arrivals.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using TfL;

namespace Tfl.Controls.WPF.ViewModel
{
    public class PlatformViewModel : ViewModelBase
    {
        private ObservableCollection<TrainArrivalViewModel> _arrivals;
        private string _platform = string.Empty;
        private string _line = string.Empty;

        public PlatformViewModel()
        {
            // Dark grey stays the colour until Line is set.
            Color = Colors.DarkGray.ToString();
            _arrivals = new ObservableCollection<TrainArrivalViewModel>();
            _arrivals.CollectionChanged += ArrivalsCollectionChanged;
        }

        /// <summary>
        /// Turns item changes into a notice for the Arrivals property, so views bound to the
        /// property refresh as well.
        /// </summary>
        private void ArrivalsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => Arrivals);
        }

        public string Platform
        {
            get { return _platform; }
            set
            {
                _platform = value;
                RaisePropertyChanged(() => Platform);
            }
        }

        public string Line
        {
            get { return _line; }
            set { 
                _line = value;
                RaisePropertyChanged(() => Line);
                Color = LineCodes.ToColor(value).ToString();
            }
        }

        public ObservableCollection<TrainArrivalViewModel> Arrivals {
            get { return _arrivals; }
            set
            {
                // The handler moves to the new collection, so its changes raise PropertyChanged too.
                _arrivals.CollectionChanged -= ArrivalsCollectionChanged;
                // The value must not be null, since the next line subscribes to it.
                _arrivals = value;
                _arrivals.CollectionChanged += ArrivalsCollectionChanged;
                RaisePropertyChanged(() => Arrivals);
            }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged.
        /// </summary>
        public string Color { get; set; }
    }
}

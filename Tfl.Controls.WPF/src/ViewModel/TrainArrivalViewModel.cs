/*
 * Holds one train's destination and time to arrival, raising PropertyChanged on each set so bound
 * views update.
 */
using System;
using GalaSoft.MvvmLight;

namespace Tfl.Controls.WPF.ViewModel
{
    public class TrainArrivalViewModel : ViewModelBase
    {
        private string _destination = string.Empty;
        /// <summary>
        /// Until a value is set, the destination is empty and the time is zero.
        /// </summary>
        private TimeSpan _timeToArrival = TimeSpan.Zero;

        public string Destination { get { return _destination; }
            set 
            {
                _destination = value;
                RaisePropertyChanged(() => Destination);
            }
        }

        public TimeSpan TimeToArrival
        {
            get { return _timeToArrival; }
            set
            {
                _timeToArrival = value;
                RaisePropertyChanged(() => TimeToArrival);
            }
        }
    }
}

using GalaSoft.MvvmLight;

namespace Tfl.Controls.WPF.ViewModel
{
    /// <summary>
    /// One station's incident row. Rows are rebuilt on each update, so the properties are plain.
    /// </summary>
    public class StationIncidentViewModel : ViewModelBase
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Status { get; set; }
    }
}

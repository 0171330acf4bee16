using GalaSoft.MvvmLight;

namespace Tfl.Controls.WPF.ViewModel
{
    /// <summary>
    /// One line's row. Rows are rebuilt on each update, so the properties are plain.
    /// </summary>
    public class SingleLineStatusViewModel : ViewModelBase
    {
        public string Line { get; set; }

        public string Color { get; set; }

        public string Description { get; set; }

        public string Status { get; set; }
    }
}

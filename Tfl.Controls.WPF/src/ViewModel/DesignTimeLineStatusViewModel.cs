/*
 * Builds fixed sample line statuses with no feed behind them: one entry per name in
 * LineCodes.Names, each with its line colour and placeholder text.
 */
using System.Collections.ObjectModel;
using TfL;

namespace Tfl.Controls.WPF.ViewModel
{
    public class DesignTimeLineStatusViewModel : LineStatusViewModel
    {
        public DesignTimeLineStatusViewModel()
        {
            Title = "Design Time";
            // A fresh collection replaces any that the base constructor set.
            LineStatuses = new ObservableCollection<SingleLineStatusViewModel>();
            foreach (var line in LineCodes.Names)
            {
                LineStatuses.Add(new SingleLineStatusViewModel
                {
                    Line = line,
                    Color = LineCodes.ToColor(line).ToString(),
                    Description = "Description",
                    Status = "Ok"
                });
            }
        }
    }
}

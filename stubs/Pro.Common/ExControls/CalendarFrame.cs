// Stand-in for the maker's common library (Pro.Common): the date range picker
// (a start and an end date) used above the report views.
using System;
using System.Windows.Controls;

namespace Pro.ExControls.Controls.Date
{
    public class CalendarFrame : UserControl
    {
        private readonly DatePicker _Start = new DatePicker();
        private readonly DatePicker _End = new DatePicker();

        public CalendarFrame()
        {
            _End.SelectedDate = DateTime.Today;
            _Start.SelectedDate = DateTime.Today.AddDays(-7);
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(_Start);
            panel.Children.Add(new TextBlock { Text = " - ", VerticalAlignment = System.Windows.VerticalAlignment.Center });
            panel.Children.Add(_End);
            Content = panel;
            _Start.SelectedDateChanged += (s, e) => OnDateChanged();
            _End.SelectedDateChanged += (s, e) => OnDateChanged();
        }

        /// <summary>Raised when either end of the range changes.</summary>
        public event EventHandler DateChanged;

        public DateTime StartDate
        {
            get { return (_Start.SelectedDate ?? DateTime.Today).Date; }
            set { _Start.SelectedDate = value.Date; }
        }

        public DateTime EndDate
        {
            get { return (_End.SelectedDate ?? DateTime.Today).Date; }
            set { _End.SelectedDate = value.Date; }
        }

        private void OnDateChanged()
        {
            DateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

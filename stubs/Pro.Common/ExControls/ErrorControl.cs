// Stand-in for the maker's common library (Pro.Common): the error list shown above an
// edit panel. Lists the messages it is given and hides itself when there are none.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.ExControls.UserControls
{
    public class ErrorControl : UserControl
    {
        private readonly ItemsControl _List = new ItemsControl();
        private List<string> _ErrorSource;

        public ErrorControl()
        {
            _List.Foreground = Brushes.Red;
            _List.Margin = new Thickness(4, 2, 4, 2);
            Content = _List;
            Visibility = Visibility.Collapsed;
        }

        /// <summary>The messages to show; null or empty hides the control.</summary>
        public List<string> ErrorSource
        {
            get { return _ErrorSource; }
            set
            {
                _ErrorSource = value;
                _List.ItemsSource = value == null ? null : new List<string>(value);
                Visibility = value != null && value.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}

// Stand-in for the maker's common library (Pro.Common): the pop-up window that the
// program's dialogs use as their XAML root. A plain WPF Window with dialog defaults.
using System.Windows;
using Editor.Domain.Logging;

namespace Pro.ExControls.Windows
{
    /// <summary>
    /// A dialog window: centred on its owner (the main window when there is one),
    /// not shown in the task bar. Sizes and title set in XAML override the defaults.
    /// </summary>
    public class PopupWindow : Window
    {
        public PopupWindow()
        {
            Width = 640;
            Height = 480;
            MinWidth = 240;
            MinHeight = 160;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            System.Windows.Application app = System.Windows.Application.Current;
            if (app != null && app.CheckAccess())
            {
                Window main = app.MainWindow;
                if (main != null && main != this && main.IsLoaded)
                {
                    Owner = main;
                }
            }
        }

        /// <summary>The log that windows built on this one write to: the program's logger.</summary>
        protected LogSource log
        {
            get { return LogSource.Default; }
        }
    }
}

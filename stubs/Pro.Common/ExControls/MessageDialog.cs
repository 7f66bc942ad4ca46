// Stand-in for the maker's common library (Pro.Common): the message dialog. Shows a
// standard message box on the UI thread, owned by the active window.
using System.Linq;
using System.Windows;
using Editor.Domain.Common;

namespace Pro.ExControls.Windows
{
    public static class MessageDialog
    {
        private const string DefaultCaption = "提示";

        public static MessageBoxResult Show(string aText)
        {
            return Show(null, aText, DefaultCaption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string aText, string aCaption)
        {
            return Show(null, aText, aCaption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string aText, string aCaption, MessageBoxButton aButton)
        {
            return Show(null, aText, aCaption, aButton);
        }

        public static MessageBoxResult Show(Window aOwner, string aText)
        {
            return Show(aOwner, aText, DefaultCaption, MessageBoxButton.OK);
        }

        /// <summary>
        /// Shows the box synchronously on the application's dispatcher, so workers may call it too.
        /// </summary>
        public static MessageBoxResult Show(Window aOwner, string aText, string aCaption, MessageBoxButton aButton)
        {
            MessageBoxResult result = MessageBoxResult.None;
            InvokeHelper.InvokeOnCheck(aOwner, () =>
            {
                Window owner = aOwner ?? ActiveWindow();
                result = owner != null
                    ? MessageBox.Show(owner, aText ?? string.Empty, aCaption ?? string.Empty, aButton)
                    : MessageBox.Show(aText ?? string.Empty, aCaption ?? string.Empty, aButton);
            });
            return result;
        }

        private static Window ActiveWindow()
        {
            System.Windows.Application app = System.Windows.Application.Current;
            if (app == null)
            {
                return null;
            }
            Window active = app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (active != null)
            {
                return active;
            }
            Window main = app.MainWindow;
            return main != null && main.IsLoaded ? main : null;
        }
    }
}

/*
 * An image field built in code: a text box holding a path or address, and a choose button that
 * fills the box from an image file dialog. GetImagePath and SetImagePath read and write the box.
 */
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Microsoft.Win32;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>An image field of a template: the image's path or address, and a button to pick a file.</summary>
    public class ImageItem : UserControl
    {
        private readonly TextBox _Text = new TextBox { Margin = new Thickness(0, 0, 4, 0) };

        public ImageItem()
        {
            var choose = new Button { Content = "选择", Padding = new Thickness(6, 0, 6, 0) };
            choose.Click += (s, e) =>
            {
                var dialog = new OpenFileDialog { Filter = "图片|*.png;*.jpg;*.jpeg;*.gif;*.bmp" };
                // The dialog is owned by the window that holds this control. Only a confirmed
                // pick, which returns true, replaces the text, so cancelling keeps the old path.
                if (dialog.ShowDialog(Window.GetWindow(this)) == true)
                {
                    _Text.Text = dialog.FileName;
                }
            };
            var panel = new DockPanel();
            DockPanel.SetDock(choose, Dock.Right);
            panel.Children.Add(choose);
            panel.Children.Add(_Text);
            Content = panel;
        }

        public void InitControl(DBKey aKey)
        {
        }

        public string GetImagePath()
        {
            return _Text.Text.Trim();
        }

        public void SetImagePath(string aPath)
        {
            _Text.Text = aPath ?? string.Empty;
        }
    }
}

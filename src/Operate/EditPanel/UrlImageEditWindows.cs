using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// A plain dialog of labelled fields with OK and Cancel; OK closes it only when Accept takes
    /// what was typed.
    /// </summary>
    public abstract class FieldsWindow : PopupWindow
    {
        private readonly StackPanel _Fields = new StackPanel { Margin = new Thickness(12) };

        protected FieldsWindow(string aTitle)
        {
            Title = aTitle;
            Width = 400;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            var ok = new Button { Content = "确定", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            var cancel = new Button { Content = "取消", IsCancel = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                if (Accept())
                {
                    DialogResult = true;
                }
            };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(_Fields);
            Content = root;
        }

        /// <summary>Takes the typed values, or tells what is wrong and returns false.</summary>
        protected abstract bool Accept();

        protected T AddField<T>(string aLabel, T aControl) where T : FrameworkElement
        {
            if (aLabel != null)
            {
                _Fields.Children.Add(new TextBlock { Text = aLabel, Margin = new Thickness(0, 6, 0, 2) });
            }
            aControl.Margin = new Thickness(0, 2, 0, 2);
            _Fields.Children.Add(aControl);
            return aControl;
        }
    }

    /// <summary>The dialog of a URL edit: which URLs, the text to find in them and what it becomes.</summary>
    public class URLEditWindow : FieldsWindow
    {
        private readonly CheckBox _VisitUrl;
        private readonly CheckBox _ShowUrl;
        private readonly TextBox _Find;
        private readonly TextBox _Replace;

        public URLEditWindow() : base("修改URL")
        {
            _VisitUrl = AddField(null, new CheckBox { Content = "访问URL（含下载、详情、子链URL）", IsChecked = true });
            _ShowUrl = AddField(null, new CheckBox { Content = "显示URL" });
            _Find = AddField("查找（留空：替换整个URL）", new TextBox());
            _Replace = AddField("替换为", new TextBox());
        }

        public URLEditModel Model { get; private set; }

        /// <summary>Shows the dialog: the model filled in, or null when cancelled.</summary>
        public static URLEditModel Ask()
        {
            var window = new URLEditWindow();
            return window.ShowDialog() == true ? window.Model : null;
        }

        protected override bool Accept()
        {
            if (_VisitUrl.IsChecked != true && _ShowUrl.IsChecked != true)
            {
                MessageDialog.Show(this, "请选择要修改的URL。");
                return false;
            }
            if (_Find.Text.Length == 0 && _Replace.Text.Trim().Length == 0)
            {
                MessageDialog.Show(this, "请输入新的URL。");
                return false;
            }
            Model = new URLEditModel
            {
                EditVisitUrl = _VisitUrl.IsChecked == true,
                EditShowUrl = _ShowUrl.IsChecked == true,
                FindText = _Find.Text,
                ReplaceText = _Find.Text.Length == 0 ? _Replace.Text.Trim() : _Replace.Text
            };
            return true;
        }
    }

    /// <summary>The dialog of an image edit: the width and height the images are fixed to.</summary>
    public class ImageEditWindow : FieldsWindow
    {
        private readonly TextBox _Width;
        private readonly TextBox _Height;

        public ImageEditWindow() : base("图片宽高")
        {
            _Width = AddField("宽（像素）", new TextBox());
            _Height = AddField("高（像素）", new TextBox());
        }

        public ImageEditModel Model { get; private set; }

        /// <summary>Shows the dialog: the model filled in, or null when cancelled.</summary>
        public static ImageEditModel Ask()
        {
            var window = new ImageEditWindow();
            return window.ShowDialog() == true ? window.Model : null;
        }

        protected override bool Accept()
        {
            int width, height;
            if (!int.TryParse(_Width.Text.Trim(), out width) || !int.TryParse(_Height.Text.Trim(), out height) || width <= 0 || height <= 0)
            {
                MessageDialog.Show(this, "请输入正整数的宽和高。");
                return false;
            }
            Model = new ImageEditModel { Width = width, Height = height };
            return true;
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.WordEdit
{
    /// <summary>
    /// The plain dialogs of the word edits: one field per member of the model; OK gives the
    /// filled model, Cancel null.
    /// </summary>
    public class WordEditWindow : PopupWindow
    {
        private readonly StackPanel _Fields = new StackPanel { Margin = new Thickness(12) };
        private readonly Button _Ok = new Button { Content = "确定", IsDefault = true, IsEnabled = false, MinWidth = 72, Margin = new Thickness(0, 0, 8, 0) };

        private WordEditWindow(string aTitle)
        {
            Title = aTitle;
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            var cancel = new Button { Content = "取消", IsCancel = true, MinWidth = 72 };
            _Ok.Click += (s, e) => DialogResult = true;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            buttons.Children.Add(_Ok);
            buttons.Children.Add(cancel);
            _Fields.Children.Add(buttons);
            Content = _Fields;
        }

        /// <summary>The word to find and what it becomes.</summary>
        public static WordReplaceEditModel AskReplace()
        {
            var window = new WordEditWindow("词语替换");
            TextBox find = window.AddText("查找：", true);
            TextBox replace = window.AddText("替换为：", false);
            return window.Ask() ? new WordReplaceEditModel { FindWord = find.Text, ReplaceWord = replace.Text } : null;
        }

        /// <summary>The text to insert and where.</summary>
        public static WordInsertEditModel AskInsert()
        {
            var window = new WordEditWindow("词语插入");
            TextBox insert = window.AddText("插入：", true);
            var start = new RadioButton { Content = "插入到开头", IsChecked = true, Margin = new Thickness(0, 8, 0, 0) };
            var end = new RadioButton { Content = "插入到结尾", Margin = new Thickness(0, 4, 0, 0) };
            window.AddField(start);
            window.AddField(end);
            return window.Ask() ? new WordInsertEditModel { InsertWord = insert.Text, AtEnd = end.IsChecked == true } : null;
        }

        /// <summary>The word to delete.</summary>
        public static WordDeleteEditModel AskDelete()
        {
            var window = new WordEditWindow("词语删除");
            TextBox delete = window.AddText("删除：", true);
            return window.Ask() ? new WordDeleteEditModel { DeleteWord = delete.Text } : null;
        }

        /// <summary>A labelled text box; a required one keeps OK off while it is empty.</summary>
        private TextBox AddText(string aLabel, bool aRequired)
        {
            AddField(new TextBlock { Text = aLabel, Margin = new Thickness(0, 4, 0, 2) });
            var box = new TextBox();
            if (aRequired)
            {
                box.TextChanged += (s, e) => _Ok.IsEnabled = box.Text.Length > 0;
            }
            AddField(box);
            return box;
        }

        /// <summary>Adds a field above the buttons.</summary>
        private void AddField(UIElement aField)
        {
            _Fields.Children.Insert(_Fields.Children.Count - 1, aField);
        }

        private bool Ask()
        {
            return ShowDialog() == true;
        }
    }
}

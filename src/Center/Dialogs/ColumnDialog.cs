using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.Windows;

namespace Editor.Application.Center.Dialogs
{
    /// <summary>A column EditCommand can set: its caption, and the value its text (or enum member) gives.</summary>
    public class ColumnChoice
    {
        /// <summary>
        /// Parse gets the trimmed text. It rejects a value by throwing FormatException or returning
        /// null. It is null for enum columns.
        /// </summary>
        public ColumnChoice(string aCaption, string aColumn, Func<string, object> aParse)
        {
            Caption = aCaption;
            Column = aColumn;
            Parse = aParse;
        }

        /// <summary>A column whose value is a member of the enum.</summary>
        public ColumnChoice(string aCaption, string aColumn, Type aEnum) : this(aCaption, aColumn, (Func<string, object>)null)
        {
            // Parse stays null here. The null above is cast so it binds to the Func overload,
            // since a bare null would be ambiguous with this constructor.
            Enum = aEnum;
        }

        public string Caption { get; private set; }

        public string Column { get; private set; }

        public Func<string, object> Parse { get; private set; }

        public Type Enum { get; private set; }

        public override string ToString()
        {
            return Caption;
        }

        /// <summary>A number (current culture).</summary>
        public static object Number(string aText)
        {
            // Empty or malformed text throws FormatException, which Accept turns into a warning.
            // "1,5" gives 1.5 in a comma-decimal culture.
            return double.Parse(aText, NumberStyles.Float, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The plainest dialog for a column edit: the column, and its new value.</summary>
    public class ColumnDialog : PopupWindow
    {
        private readonly ComboBox _Columns = new ComboBox { MinWidth = 260, Margin = new Thickness(0, 2, 0, 8) };
        private readonly TextBox _Text = new TextBox { MinWidth = 260, Margin = new Thickness(0, 2, 0, 8) };
        private readonly ComboBox _Members = new ComboBox { MinWidth = 260, Margin = new Thickness(0, 2, 0, 8) };
        private object _Value;

        private ColumnDialog(string aTitle, IEnumerable<ColumnChoice> aChoices)
        {
            Title = aTitle;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            _Columns.ItemsSource = aChoices;
            // The handler is attached before SelectedIndex is set, so the first column's editor is
            // shown correctly from the start.
            _Columns.SelectionChanged += (s, e) =>
            {
                var choice = _Columns.SelectedItem as ColumnChoice;
                bool isEnum = choice != null && choice.Enum != null;
                // GetValues returns one entry per name. Distinct keeps one entry per value when
                // two names share a value.
                _Members.ItemsSource = isEnum ? System.Enum.GetValues(choice.Enum).Cast<object>().Distinct().ToList() : null;
                _Members.Visibility = isEnum ? Visibility.Visible : Visibility.Collapsed;
                _Text.Visibility = isEnum ? Visibility.Collapsed : Visibility.Visible;
            };
            _Columns.SelectedIndex = 0;
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "修改项" });
            panel.Children.Add(_Columns);
            panel.Children.Add(new TextBlock { Text = "新值" });
            panel.Children.Add(_Text);
            panel.Children.Add(_Members);
            panel.Children.Add(DialogButtons.OkCancel("确定", Accept));
            Content = panel;
        }

        /// <summary>The column and its value; false when cancelled.</summary>
        public static bool Ask(string aTitle, IEnumerable<ColumnChoice> aChoices, out string aColumn, out object aValue)
        {
            var dialog = new ColumnDialog(aTitle, aChoices) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            bool ok = dialog.ShowDialog() == true;
            // On OK, Accept has already confirmed a choice is selected, so the cast does not see
            // null.
            aColumn = ok ? ((ColumnChoice)dialog._Columns.SelectedItem).Column : null;
            aValue = ok ? dialog._Value : null;
            return ok;
        }

        private void Accept()
        {
            var choice = _Columns.SelectedItem as ColumnChoice;
            if (choice == null)
            {
                return;
            }
            if (choice.Enum != null)
            {
                _Value = _Members.SelectedItem;
            }
            else
            {
                try
                {
                    _Value = choice.Parse(_Text.Text.Trim());
                }
                catch (FormatException)
                {
                    // Only FormatException is caught. Any other exception from Parse propagates
                    // out of Accept.
                    _Value = null;
                }
            }
            // An enum column with no member selected also ends here. The dialog stays open until a
            // valid value is given or it is cancelled.
            if (_Value == null)
            {
                MessageDialog.Show(this, "请输入有效的值：" + choice.Caption);
                return;
            }
            // Setting DialogResult closes the window and makes ShowDialog return true.
            DialogResult = true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.Windows;

namespace Editor.Application.Center.Dialogs
{
    /// <summary>The plainest dialog that fills an edit model: a text box for each of its properties.</summary>
    public class ModelDialog<T> : PopupWindow where T : class, new()
    {
        private readonly List<KeyValuePair<PropertyInfo, Control>> _Fields = new List<KeyValuePair<PropertyInfo, Control>>();

        private ModelDialog(string aTitle)
        {
            Title = aTitle;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            var panel = new StackPanel { Margin = new Thickness(12) };
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Control field;
                if (property.PropertyType == typeof(bool))
                {
                    field = new CheckBox { Content = Caption(property), Margin = new Thickness(0, 2, 0, 8) };
                }
                else
                {
                    panel.Children.Add(new TextBlock { Text = Caption(property) });
                    field = new TextBox { MinWidth = 260, Margin = new Thickness(0, 2, 0, 8) };
                }
                panel.Children.Add(field);
                _Fields.Add(new KeyValuePair<PropertyInfo, Control>(property, field));
            }
            panel.Children.Add(DialogButtons.OkCancel("确定", Accept));
            Content = panel;
        }

        /// <summary>The model the dialog filled; null when it was cancelled.</summary>
        public static T Ask(string aTitle)
        {
            var dialog = new ModelDialog<T>(aTitle);
            return dialog.ShowDialog() == true ? dialog._Model : null;
        }

        private T _Model;

        private static string Caption(PropertyInfo aProperty)
        {
            return aProperty.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? aProperty.Name;
        }

        private void Accept()
        {
            var model = new T();
            foreach (var field in _Fields)
            {
                var check = field.Value as CheckBox;
                if (check != null)
                {
                    field.Key.SetValue(model, check.IsChecked == true);
                    continue;
                }
                // A text is set as typed (a word may hold spaces); only a converted value is trimmed.
                string text = ((TextBox)field.Value).Text;
                try
                {
                    field.Key.SetValue(model, field.Key.PropertyType == typeof(string) ? text
                        : Convert.ChangeType(text.Trim(), field.Key.PropertyType, CultureInfo.CurrentCulture));
                }
                catch (Exception)
                {
                    MessageDialog.Show(this, "请输入有效的值：" + Caption(field.Key));
                    field.Value.Focus();
                    return;
                }
            }
            _Model = model;
            DialogResult = true;
        }
    }
}

/*
 * Decides what an export writes besides the chosen items. Ask returns a default model at once for
 * any kind other than the account, a plan or a group. For those three it shows this dialog and, on
 * OK, reads the three check boxes into the model. A group export leaves out the group box, and
 * ExportGroup is then always false.
 */
using System.Windows;
using Editor.Application.Center.Dialogs;
using System.Windows.Controls;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Export;
using Pro.ExControls.Windows;

namespace Editor.Application.ImportExport.Export
{
    /// <summary>The export's choices: what it writes besides the chosen items.</summary>
    public class ExportSelectWindow : PopupWindow
    {
        private readonly CheckBox _Group = new CheckBox { Content = "导出单元", IsChecked = true, Margin = new Thickness(0, 4, 0, 4) };
        private readonly CheckBox _Keyword = new CheckBox { Content = "导出关键词", IsChecked = true, Margin = new Thickness(0, 4, 0, 4) };
        private readonly CheckBox _Idea = new CheckBox { Content = "导出创意", IsChecked = true, Margin = new Thickness(0, 4, 0, 4) };

        private ExportSelectWindow(EDataType aKind)
        {
            Title = "导出";
            Width = 280;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            var panel = new StackPanel { Margin = new Thickness(12) };
            if (aKind != EDataType.Group)
            {
                panel.Children.Add(_Group);
            }
            panel.Children.Add(_Keyword);
            panel.Children.Add(_Idea);
            // OK sets DialogResult to true, which closes the modal window. Any other way of
            // closing leaves it not true, so Ask returns null.
            var buttons = DialogButtons.OkCancel("导出", () => DialogResult = true);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// The choices for an export of the kind: asked of the user for the account, plans and
        /// groups (null when cancelled); keywords and ideas have none.
        /// </summary>
        public static ExportSelectModel Ask(EDataType aKind)
        {
            if (aKind != EDataType.Account && aKind != EDataType.Plan && aKind != EDataType.Group)
            {
                // No dialog is shown here. The flags keep whatever defaults ExportSelectModel has.
                return new ExportSelectModel();
            }
            var window = new ExportSelectWindow(aKind);
            if (window.ShowDialog() != true)
            {
                return null;
            }
            return new ExportSelectModel
            {
                ExportGroup = aKind != EDataType.Group && window._Group.IsChecked == true,
                ExportKeyword = window._Keyword.IsChecked == true,
                ExportIdea = window._Idea.IsChecked == true,
            };
        }
    }
}

/*
 * Builds a form for one batch action: a kind chosen from RowFile.Kinds, a hint showing that kind's
 * columns, and a text box for the rows. OK runs ToRun, which creates a batch command and shows
 * TaskProgressBar. That dialog runs BatchWork on a worker thread with the key, kind, action and
 * text. BatchWork hands the rows to BatchRows.Run, refreshes the centre and the tree, and
 * completes the command. Only a true result closes the window and passes the outcome to
 * CheckManager.AdvEditResultCheck.
 */
using System;
using System.Windows;
using Editor.Application.Center.Dialogs;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.ImportExport;
using Editor.BLL.ImportExport.Batch;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Logging;
using Pro.ExControls.Windows;

namespace Editor.Application.ImportExport.Batch
{
    /// <summary>
    /// The batch add (EDataType.Interface), update (Type) or delete (Table): rows of a kind, typed
    /// or pasted in the export's cells, are written behind a progress dialog.
    /// </summary>
    public class BatchWindow : Window
    {
        private readonly DBKey _Key;
        /// <summary>
        /// EDataType members stand for verbs here: Interface is add, Type is update, and Table is
        /// delete.
        /// </summary>
        private readonly EDataType _Action;
        private readonly ComboBox _Kind = new ComboBox { MinWidth = 120, Margin = new Thickness(6, 0, 0, 0) };
        private readonly TextBlock _Columns = new TextBlock { Margin = new Thickness(0, 8, 0, 4), TextWrapping = TextWrapping.Wrap };
        private readonly TextBox _Rows = new TextBox
        {
            AcceptsReturn = true,
            AcceptsTab = true,
            FontFamily = new System.Windows.Media.FontFamily("Consolas"),
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
        };

        public BatchWindow(DBKey aKey, EDataType aAction)
        {
            _Key = aKey;
            _Action = aAction;
            // For example, Type gives the update title. The title is also passed as the command's
            // name in ToRun.
            Title = aAction == EDataType.Interface ? "批量添加" : aAction == EDataType.Type ? "批量更新" : "批量删除";
            Width = 720;
            Height = 480;
            ShowInTaskbar = false;

            foreach (EDataType kind in RowFile.Kinds)
            {
                _Kind.Items.Add(new ComboBoxItem { Content = KindName(kind), Tag = kind });
            }
            // This is wired before SelectedIndex is set at the end, so the first selection already
            // fills the column hint.
            _Kind.SelectionChanged += (s, e) => ShowColumns();
            var top = new StackPanel { Orientation = Orientation.Horizontal };
            top.Children.Add(new TextBlock { Text = "类型：", VerticalAlignment = VerticalAlignment.Center });
            top.Children.Add(_Kind);

            var buttons = DialogButtons.OkCancel("确定", ToRun);

            var panel = new DockPanel { Margin = new Thickness(12) };
            DockPanel.SetDock(top, Dock.Top);
            DockPanel.SetDock(_Columns, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(top);
            panel.Children.Add(_Columns);
            panel.Children.Add(buttons);
            panel.Children.Add(_Rows);
            Content = panel;
            // Selecting the first item fires SelectionChanged and so fills the hint. Kind casts
            // the selected item, so it needs an item to be selected.
            _Kind.SelectedIndex = 0;
        }

        private EDataType Kind
        {
            // Tag holds the EDataType stored when the combo box was filled.
            get { return (EDataType)((ComboBoxItem)_Kind.SelectedItem).Tag; }
        }

        private static string KindName(EDataType aKind)
        {
            switch (aKind)
            {
                case EDataType.Plan: return "计划";
                case EDataType.Group: return "单元";
                case EDataType.Keyword: return "关键词";
                // Any kind other than plan, group or keyword is named as an idea.
                default: return "创意";
            }
        }

        private void ShowColumns()
        {
            string[] columns = RowFile.GetTable(Kind).RowColumns;
            // A delete needs only the first column per line. Add and update show all columns
            // joined by tabs, which also serves as a header line the user can paste.
            _Columns.Text = _Action == EDataType.Table
                ? "每行一个 " + columns[0] + "（可整行粘贴导出的行）："
                : "每行一条，列（Tab 或逗号分隔，可带表头行；新增时 " + columns[0] + " 可留空，更新时空格不改）：\n" + string.Join("\t", columns);
        }

        private void ToRun()
        {
            // Empty or whitespace-only text stops here, before any command is created.
            if (string.IsNullOrWhiteSpace(_Rows.Text))
            {
                MessageDialog.Show(this, "请输入或粘贴要处理的行。");
                return;
            }
            TaskCommand command = CommandManager.CreateCommand(_Key, Title, BatchWork, ETaskType.Batch, true);
            if (command == null)
            {
                return;
            }
            // The argument order (key, kind, action, text) must match BatchWork's index reads. The
            // third argument makes the bar indeterminate until the first progress report.
            new TaskProgressBar(command, true, true).ShowDialog(_Key, Kind, _Action, _Rows.Text);
            // On a cancel or failure the window stays open, so the rows can be corrected and run
            // again.
            if (command.Result == true)
            {
                Close();
                CheckManager.AdvEditResultCheck(command.Data as AdvEditResult);
            }
        }

        private static void BatchWork(TaskCommand aCommand, object[] aArgs)
        {
            var key = aArgs[0] as DBKey;
            try
            {
                AdvEditResult result = BatchRows.Run(aCommand, key, (EDataType)aArgs[1], (EDataType)aArgs[2], aArgs[3] as string);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                // A false result is reported as cancelled with a null outcome, while Data still
                // carries the result.
                if (result.Result)
                {
                    aCommand.Complate(true, result, "处理完成！");
                }
                else
                {
                    aCommand.Complate(null, result, "操作已被取消！");
                }
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
                // A false outcome with the exception text puts that text in front of the user
                // through the progress dialog.
                aCommand.Complate(false, null, "处理失败：" + ex.Message);
            }
        }
    }
}

/*
 * Imports a CSV file into an account. Browse fills the path box from an open-file dialog that
 * starts in the download folder when that folder exists. ToImport checks that the file exists,
 * creates an import command, and shows TaskProgressBar, which runs ImportWork on a worker thread
 * with the key and path. ImportWork calls CsvImport.Import, refreshes the centre and the tree, and
 * completes with true, null or false. Only true closes this window and passes the outcome to
 * CheckManager.AdvEditResultCheck.
 */
using System;
using System.IO;
using System.Windows;
using Editor.Application.Center.Dialogs;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.ImportExport.Import;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.Logging;
using Microsoft.Win32;
using Pro.ExControls.Windows;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// The import: a file the export wrote is chosen, and its rows come into the account (new
    /// rows, or changes of the rows whose ids match) behind a progress dialog.
    /// </summary>
    public class ImportWindow : Window
    {
        private readonly DBKey _Key;
        private readonly TextBox _Path = new TextBox { Margin = new Thickness(0, 0, 6, 0), VerticalContentAlignment = VerticalAlignment.Center };

        public ImportWindow(DBKey aKey)
        {
            _Key = aKey;
            Title = "导入";
            Width = 520;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            var browse = new Button { Content = "浏览...", MinWidth = 70 };
            browse.Click += (s, e) => Browse();
            var file = new DockPanel { Margin = new Thickness(0, 6, 0, 0) };
            DockPanel.SetDock(browse, Dock.Right);
            file.Children.Add(browse);
            file.Children.Add(_Path);

            var buttons = DialogButtons.OkCancel("导入", ToImport);

            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "选择导出的文件（CSV）：" });
            panel.Children.Add(file);
            panel.Children.Add(buttons);
            Content = panel;
        }

        private void Browse()
        {
            // The second filter entry lets any file be picked, not only CSV files.
            var dialog = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv|*.*|*.*" };
            if (Directory.Exists(EditorConfig.DownloadFolder))
            {
                dialog.InitialDirectory = EditorConfig.DownloadFolder;
            }
            if (dialog.ShowDialog(this) == true)
            {
                _Path.Text = dialog.FileName;
            }
        }

        private void ToImport()
        {
            // Trimming lets a pasted path with surrounding spaces still resolve. An empty box
            // fails File.Exists and shows the prompt.
            string path = _Path.Text.Trim();
            if (!File.Exists(path))
            {
                MessageDialog.Show(this, "请选择要导入的文件。");
                return;
            }
            TaskCommand command = CommandManager.CreateCommand(_Key, "导入", ImportWork, ETaskType.ImportWork, true);
            if (command == null)
            {
                return;
            }
            // The argument order (key, path) must match ImportWork's index reads. The third
            // argument starts the bar as indeterminate.
            new TaskProgressBar(command, true, true).ShowDialog(_Key, path);
            // On a cancel or failure the window stays open, so another file can be tried.
            if (command.Result == true)
            {
                Close();
                CheckManager.AdvEditResultCheck(command.Data as AdvEditResult);
            }
        }

        private static void ImportWork(TaskCommand aCommand, object[] aArgs)
        {
            var key = aArgs[0] as DBKey;
            var path = aArgs[1] as string;
            try
            {
                AdvEditResult result = CsvImport.Import(aCommand, key, path);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                // A false result means the import was cancelled, so it completes with null while
                // keeping the result as Data.
                if (result.Result)
                {
                    aCommand.Complate(true, result, "导入完成！");
                }
                else
                {
                    aCommand.Complate(null, result, "导入已取消！");
                }
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
                // The exception text is added to the message the progress dialog shows.
                aCommand.Complate(false, null, "导入失败：" + ex.Message);
            }
        }
    }
}

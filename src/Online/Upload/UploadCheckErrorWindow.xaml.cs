/*
 * Shows a list of upload-check error items in a popup and lets the user export them to a CSV file.
 * The constructor copies the given errors into an observable collection that the list view binds
 * to and that the export later reads. The CSV button asks for a target file, then runs
 * ExportErrorsToCsv as a task under a modal progress window. The export writes a header and one
 * row per item, reports progress, and completes the task as success or failure; the button handler
 * confirms only a success.
 */
using CsvHelper;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.Common.Upload;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;


namespace Editor.Application.Online.Upload
{
    /// <summary>
    /// UploadCheckErrorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UploadCheckErrorWindow : PopupWindow
    {
        /// <summary>
        /// Used to create the export command and passed as the first task argument, which
        /// ExportErrorsToCsv does not read.
        /// </summary>
        private DBKey key;
        /// <summary>
        /// Filled once in InitListView; the list view and the export both use this same collection.
        /// </summary>
        private ObservableCollection<UploadCheckErrorItem> observableErrorItems = new ObservableCollection<UploadCheckErrorItem>();

        public UploadCheckErrorWindow(DBKey aKey, string aTitle, List<UploadCheckErrorItem> aErrors)
        {
            key = aKey;
            // Must come before InitListView, which uses button_Csv and ErrorListView, controls
            // that are created from the XAML here.
            InitializeComponent();
            InitListView(aTitle,aErrors);

         
        }

        /// <summary>
        /// If aErrors is null the foreach throws, so ItemsSource and Title stay unset and the error
        /// is only logged.
        /// </summary>
        private void InitListView(string aTitle, List<UploadCheckErrorItem> aErrors)
        {
            try
            {
                button_Csv.Click += Button_Csv_Click;

                foreach (var item in aErrors)
                {
                    observableErrorItems.Add(item);
                }

                ErrorListView.ItemsSource = observableErrorItems;
                this.Title = aTitle;
            }
            catch (Exception ex)
            {
                CmnDeclare.LogHandler.Print.Error(ex);
            }
        }

        private void Button_Csv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The timestamp has second resolution, so two exports started within the same
                // second propose the same name.
                saveFileDialog.FileName = "DalreVanErrorExport_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                saveFileDialog.DefaultExt = ".csv";//设置保存格式
                saveFileDialog.Filter = "CSV文件|*.csv"; //设置文件类型
                saveFileDialog.RestoreDirectory = true;//设置对话框是否记忆上次打开的目录
              

                // Cancelling the dialog ends the handler with nothing exported.
                if (saveFileDialog.ShowDialog() == true)
                {
                    TaskCommand command = CommandManager.CreateCommand(key, "生成本地图错误数据", ExportErrorsToCsv, ETaskType.Task, true);
                    // A null command means no export runs and the user gets no message.
                    if (command != null)
                    {
                        TaskProgressBar progressWindow = new TaskProgressBar(command, true, false, false);
                        // The argument array is passed to ExportErrorsToCsv as aArgs, which reads
                        // the file name from index 1; the order of key and file name must stay as
                        // it is.
                        progressWindow.ShowDialog(new object[] { key, saveFileDialog.FileName });

                        // Only a finished export says so; a failed or cancelled one has told the
                        // user through the progress window.
                        if (command.Result == true)
                        {
                            MessageDialog.Show("导出完成！");
                        }

                    }

                }
            }

            catch (Exception ex)
            {
                // Failures while setting up the export are only logged; the user sees nothing.
                CmnDeclare.LogHandler.Print.Error("", ex);

            }
        }

        private void ExportErrorsToCsv(TaskCommand task, object[] aArgs)
        {
            try
            {
                // A cancel seen here completes the task with null; the finally block leaves a
                // completed task alone.
                if (task.IsCancel)
                {
                    task.Complate(null, null, "任务终止");
                    return;
                }

                // If index 1 is missing or not a string, the FileStream constructor below throws,
                // and the catch block marks the task as failed.
                string sFileName = aArgs[1] as string;

                int _ProcessValue = 0;
                // With no items the file holds only the header row, and progress stays at 0 of 0.
                int _TotalCount = observableErrorItems.Count;

                task.ReportValue(_ProcessValue, _TotalCount);

                

                // FileMode.Create overwrites any existing file at the chosen path.
                using (FileStream fileStream = new FileStream(sFileName, FileMode.Create))
                {
                    // UTF-8 with a byte order mark, so spreadsheet programs read the Chinese
                    // messages (Encoding.Default is UTF-8 without one here).
                    using (StreamWriter csvWriter = new StreamWriter(fileStream, new UTF8Encoding(true)))
                    {
                        // The nested usings close the CSV writer, then the stream writer, then the
                        // file, so buffered rows reach the disk.
                        using (CsvWriter csv = new CsvWriter(csvWriter))
                        {
                            //添加表头
                            csv.WriteField("ErrorType");
                            // The header order must match the field order below: ErrorType holds
                            // DataType, GeowayName holds Name and Description holds Desc.
                            csv.WriteField("GeowayName");
                            csv.WriteField("Description");
                            csv.NextRecord();

                            //写数据
                            if (observableErrorItems != null && observableErrorItems.Count > 0)
                            {
                               
                                foreach (var item in observableErrorItems)
                                {
                                    csv.WriteField(item.DataType);
                                    csv.WriteField(item.Name);
                                    csv.WriteField(item.Desc);
                                    csv.NextRecord();

                                    // Progress advances once per row, so the bar reaches Count.
                                    MyTools.CountIncrement(ref _ProcessValue);
                                    task.ReportValue(_ProcessValue, _TotalCount);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Setting IsCancel after logging makes the finally block complete the task with
                // false.
                CmnDeclare.LogHandler.Print.Error(ModuleInfo.Tr["TaskProgressBar", "Task Fail"], ex);

                task.IsCancel = true;
               
            }
            finally
            {
                // A task not yet completed gets true only when nothing cancelled it. An exception
                // counts as a cancel, so only true makes the caller show its confirmation.
                if (task.IsCompleted == false)
                {
                    if (task.IsCancel)
                    {
                        task.Complate(false, null, ModuleInfo.Tr["TaskProgressBar", "Task Fail"]);
                    }
                    else
                    {
                        task.Complate(true, null, ModuleInfo.Tr["TaskProgressBar", "Task Successful"]);
                    }
                }
            }
        }
    }
}

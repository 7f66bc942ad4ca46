/*
 * Downloads account and editor reports as background tasks. Account_Report validates the dates,
 * records a tracking click and runs the download behind a modal progress dialog.
 * Account_Report_Background skips validation, tracking and the dialog, and executes the same
 * "Account_Report_Download" command directly. Each executor unpacks its positional argument array,
 * downloads the report through the business layer, refreshes the relevant view and completes the
 * task. The task is completed as null on cancel or on an exception.
 */
using Editor.BLL;
using Editor.BLL.Report;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.Common;
using System;
using Editor.Application.Manager;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomProgressBar;
using Jwsem.Tracking;
using Jwsem.Tracking.model;






namespace Editor.Application.Command
{
    public partial class ReportCommand
    {
        public static void Account_Report(long aID, DateTime aStartDate, DateTime aEndDate)
        {
            // When validation fails, nothing is tracked and no task is created.
            if (Account_Report_Validate(aID, aStartDate, aEndDate))
            {
                Jwsem.Tracking.TrackingManager.Click(Jwsem.Tracking.model.EModuleCode.PC, (long)Jwsem.Tracking.model.EPCFunctionID.Report,"客户端-报表-账户数据");
                Editor.Domain.Common.DBKey aKey = new Editor.Domain.Common.DBKey();
                aKey.DBType = Editor.Domain.CommEnum.EDBType.Account;
                // The account key is built from the numeric id as text, so an id of 42 becomes the
                // key "42".
                aKey.Key = aID.ToString();

                var task_command = CommandManager.CreateCommand(aKey, "Account_Report_Download", Account_Report_Download_Excute, ETaskType.Background, true);
                if (task_command != null)
                {
                    var progress_bar = new TaskProgressBar(task_command, true, false);
                    progress_bar.ShowDialog(new object[] { aKey, aStartDate, aEndDate });
                }
            }
        }

        /// <summary>
        /// Uses the same command name and executor as Account_Report, but calls Excute with no
        /// progress dialog and no validation.
        /// </summary>
        public static void Account_Report_Background(long aID, DateTime aStartDate, DateTime aEndDate)
        {
            Editor.Domain.Common.DBKey aKey = new Editor.Domain.Common.DBKey();
            aKey.DBType = Editor.Domain.CommEnum.EDBType.Account;
            aKey.Key = aID.ToString();

            var task_command = CommandManager.CreateCommand(aKey, "Account_Report_Download", Account_Report_Download_Excute, ETaskType.Background, true);
            if (task_command != null)
            {
                // The argument order here must match the one used by the dialog path, because both
                // share Account_Report_Download_Excute.
                task_command.Excute(new object[] { aKey, aStartDate, aEndDate });
            }
        }

        private static void Account_Report_Download_Excute(TaskCommand aTaskCommand, object[] args)
        {
            if (MainModel.DBMeta.OM.NoInitialized())
                return;

            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "报表-下载取消");
                }
                else
                {
                    var aKey = args[0] as DBKey;
                    // The dates are unboxed directly, so a non-DateTime value throws
                    // InvalidCastException, which the catch reports as a download exception.
                    var aStartDate = (DateTime)args[1];
                    var aEndDate = (DateTime)args[2];

                    var aBizBase = new BAccountReport(aTaskCommand);
                    // The download must finish before the loaded report data is shown.
                    aBizBase.Download(aStartDate, aEndDate);
                    //显示界面数据
                    MainManager.ToAccountLoadReportData(aKey, true);
                    //结束任务
                    aTaskCommand.Complate(true, null, "报表-下载完成");
                }

            }
            catch (Exception ex_tsk)
            {
                MainModel.DBMeta.Print.Error(ex_tsk);
                aTaskCommand.Complate(null, null, "报表-下载异常");
            }
        }

        /// <summary>
        /// forceDownload defaults to false and travels as the fourth array element.
        /// </summary>
        public static void Editor_Report(DBKey aKey, DateTime aStartDate, DateTime aEndDate, bool forceDownload = false)
        {
            Jwsem.Tracking.TrackingManager.Click(Jwsem.Tracking.model.EModuleCode.PC, (long)Jwsem.Tracking.model.EPCFunctionID.Report,"客户端-报表-编辑器数据");
            var task_command = CommandManager.CreateCommand(aKey, "Editor_Report_Download", Editor_Report_Download_Excute, ETaskType.Background, true);
            if (task_command != null)
            {
                var progress_bar = new TaskProgressBar(task_command, true, false);
                // This array has four elements; Editor_Report_Download_Excute reads index 3 as a
                // bool.
                progress_bar.ShowDialog(new object[] { aKey, aStartDate, aEndDate, forceDownload });
            }
        }

        private static void Editor_Report_Download_Excute(TaskCommand aTaskCommand, object[] args)
        {
            if (MainModel.DBMeta.OM.NoInitialized())
                return;

            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "报表-下载取消");
                }
                else
                {
                    var aKey = args[0] as DBKey;
                    var aStartDate = (DateTime)args[1];
                    var aEndDate = (DateTime)args[2];

                    // Unboxing to bool throws if the fourth element is missing or of another type,
                    // and the catch then reports it.
                    var forceDownload = (bool)args[3];
                    new BEditorReport(aTaskCommand).Download(aStartDate, aEndDate, forceDownload);
                    // The editor report refreshes the center view for the key, whereas the account
                    // report calls the account report loader.
                    MainManager.ToDisplayCenter(aKey);
                    aTaskCommand.Complate(true, null, "报表-下载完成");
                }

            }
            catch (Exception ex_tsk)
            {
                MainModel.DBMeta.Print.Error(ex_tsk);
                // The exception is logged and the task ends with a null result, so no view refresh
                // happens on this path.
                aTaskCommand.Complate(null, null, "报表-下载异常");
            }

        }
    }
}

/*
 * Starts account, plan, group, keyword and idea report exports as progress-tracked tasks. Each
 * internal entry method records a tracking click, asks CommandManager for a TaskCommand bound to
 * its matching callback, and, if one is returned, opens a TaskProgressBar dialog with the export
 * arguments. The callback checks cancellation, reads those arguments back by position, runs the
 * matching exporter, and reports the outcome through Complate with a message dialog. All five
 * sections share this shape. They differ only in the exporter class and in account export taking
 * no selection list.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Tracking;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Editor.Domain.CommEnum;
using System.Windows;

namespace Editor.Application.Command
{
  public  class ExportCommand
    {
      /// <summary>
      /// 导出埋点 
      /// </summary>
      public static void TrackingExport(EDataType eDataType)
      {
        // Logs a click under a fixed module code and the number 140. The label joins the prefix
        // "来源：" with the binder data attached to the given EDataType value, so each export kind is
        // recorded under its own source.
        Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.badvancenewb, 140, "来源：" + eDataType.GetAttachBinderData());
      }

        #region 账户导出

        /// <summary>
        /// 账户导出
        /// </summary>
        internal static void AccountExport(DBKey dbkey, ExportSelectModel _exportModel)
        {
            try
            {
                // Tracking runs before the command is created, so a click is recorded even when no
                // command is returned and no dialog appears.
                TrackingExport(EDataType.ExportAccount);
                // The task title, the callback to run and the ExportImport task type are fixed
                // here. A null result is handled below by silently skipping the dialog.
                var command = CommandManager.CreateCommand(dbkey, "账户导出", AccountExportAsync, ETaskType.ExportImport,true);
                if (command != null)
                {
                    var taskProgress = new TaskProgressBar(command, true, true);
                    // The arguments given here reach AccountExportAsync as parameters[0] and
                    // parameters[1]. Changing their order or count means changing the indexes
                    // there too.
                    taskProgress.ShowDialog(dbkey, _exportModel);
                }
            }
            catch (Exception ex)
            {
                // Failures while starting the task are only logged. The caller gets no exception
                // and no message.
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Runs as the command's work. The first argument of Complate records the outcome: true for
        /// success, false for an exporter failure, and null for cancellation or an exception.
        /// </summary>
        private static void AccountExportAsync(TaskCommand command, object[] parameters)
        {
            try
            {
                // Cancellation is checked once, before any export work starts. A cancel requested
                // after this point is not seen here.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务完成,导出操作已被取消！");
                    return;
                }
                // A wrong argument type gives null from the as cast rather than throwing. The
                // exporter then receives null, and any exception it raises lands in the catch
                // below.
                var dbkey = parameters[0] as DBKey;
                var _exportModel = parameters[1] as ExportSelectModel;
                var accountExport = new AccountExport(command, dbkey, _exportModel);
                // The boolean from ToAccountExport alone selects the success or failure branch.
                // The success message says the report was added to the download tasks rather than
                // that a file was written.
                if (accountExport.ToAccountExport())
                {
                    command.Complate(true, null, "任务完成,文件导出成功！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("账户报表导出已添加至下载任务。");
                    });
                }
                else
                {
                    command.Complate(false, null, "任务完成,文件导出失败！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("账户报表导出下载失败，请重试！");
                    });
                }
            }
            catch (Exception ex)
            {
                // An exception after the task started is logged and still completes the command
                // with a null result, so the task is closed rather than left open.
                Log.Error(ex);
                command.Complate(null, null, "任务失败！");
            }
        }
        #endregion

        #region 计划导出


        /// <summary>
        /// 计划导出
        /// </summary>
        internal static void PlanExport(DBKey dbkey, List<long> aSelectUuids, ExportSelectModel _exportModel)
        {
            try
            {
                TrackingExport(EDataType.ExportPlan);
                // Same pattern as account export, with the selected uuids passed as an extra
                // argument.
                var command = CommandManager.CreateCommand(dbkey, "计划导出", PlanExportAsync, ETaskType.ExportImport,true);
                if (command != null)
                {
                    var taskProgress = new TaskProgressBar(command, true, true);
                    // Passes three arguments, read back in PlanExportAsync as dbkey, the uuid list
                    // and the export model, in that order.
                    taskProgress.ShowDialog(dbkey, aSelectUuids, _exportModel);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private static void PlanExportAsync(TaskCommand command, object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务完成,导出操作已被取消！");
                    return;
                }
                var dbkey = parameters[0] as DBKey;
                // A null or differently typed list becomes null here and is passed to
                // PlanExportCsv unchecked.
                var aSelectUuids = parameters[1] as List<long>;
                var _exportModel = parameters[2] as ExportSelectModel;
                var planExport = new PlanExportCsv(command, dbkey, aSelectUuids, _exportModel);
                // PlanExportCsv receives the command itself, as every exporter in this class does,
                // alongside the database key, selection and options.
                if (planExport.ToPlanExport())
                {
                    command.Complate(true, null, "任务完成,文件导出成功！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("计划报表导出已添加至下载任务。");
                    });
                }
                else
                {
                    command.Complate(false, null, "任务完成,文件导出失败！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("计划报表导出下载失败，请重试！");
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Uses the same null-result completion as the other sections, so every export kind
                // reports exceptions the same way.
                command.Complate(null, null, "任务失败！");
            }
        }
        #endregion

        #region 单元导出

        /// <summary>
        /// 单元导出
        /// </summary>
        internal static void GroupExport(DBKey dbkey, List<long> aSelectUuids, ExportSelectModel _exportModel)
        {
            try
            {
                TrackingExport(EDataType.ExportGroup);
                // The title "单元导出" is the only per-task text passed to CommandManager. The other
                // arguments match the other export kinds.
                var command = CommandManager.CreateCommand(dbkey, "单元导出", GroupExportAsync, ETaskType.ExportImport, true);
                if (command != null)
                {
                    var taskProgress = new TaskProgressBar(command, true, true);
                    // Argument order must stay aligned with the indexes read in GroupExportAsync.
                    taskProgress.ShowDialog(dbkey, aSelectUuids, _exportModel);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private static void GroupExportAsync(TaskCommand command, object[] parameters)
        {
            try
            {
                // As in the other callbacks, a cancelled command completes with a null result and
                // shows no message dialog.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务完成,导出操作已被取消！");
                    return;
                }
                var dbkey = parameters[0] as DBKey;
                var aSelectUuids = parameters[1] as List<long>;
                var _exportModel = parameters[2] as ExportSelectModel;
                var groupExportCsv = new GroupExportCsv(command, dbkey, aSelectUuids, _exportModel);
                // A false return from ToGroupExport leads to a false completion and the retry
                // message. It does not throw.
                if (groupExportCsv.ToGroupExport())
                {
                    command.Complate(true, null, "任务完成,文件导出成功！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("单元报表导出已添加至下载任务。");
                    });
                }
                else
                {
                    command.Complate(false, null, "任务完成,文件导出失败！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("单元报表导出下载失败，请重试！");
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Marks the group task finished after a logged exception, with no user-facing
                // dialog from this path.
                command.Complate(null, null, "任务失败！");
            }
        }
        #endregion

        #region 关键词导出

        /// <summary>
        /// 关键词导出
        /// </summary>
        internal static void KeywordExport(DBKey dbkey, List<long> aSelectUuids, ExportSelectModel _exportModel)
        {
            try
            {
                TrackingExport(EDataType.ExportKeyWords);
                // Keyword export reuses the same task type and boolean flag as the other four
                // kinds.
                var command = CommandManager.CreateCommand(dbkey, "关键词导出", KeywordExportAsync, ETaskType.ExportImport,true);
                if (command != null)
                {
                    var taskProgress = new TaskProgressBar(command, true, true);
                    // The three dialog arguments become parameters[0..2] in KeywordExportAsync.
                    taskProgress.ShowDialog(dbkey, aSelectUuids, _exportModel);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private static void KeywordExportAsync(TaskCommand command, object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务完成,导出操作已被取消！");
                    return;
                }
                var dbkey = parameters[0] as DBKey;
                var aSelectUuids = parameters[1] as List<long>;
                var _exportModel = parameters[2] as ExportSelectModel;
                var keywordExportCsv = new KeywordExportCsv(command, dbkey, aSelectUuids, _exportModel);
                // Success and failure each call Complate first and show the message after it.
                if (keywordExportCsv.ToKeywordExport())
                {
                    command.Complate(true, null, "任务完成,文件导出成功！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("关键词报表导出已添加至下载任务。");
                    });
                }
                else
                {
                    command.Complate(false, null, "任务完成,文件导出失败！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("关键词报表导出下载失败，请重试！");
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Ends the keyword task with a null result after logging.
                command.Complate(null, null, "任务失败！");
            }
        }
        #endregion

        #region 创意导出

        /// <summary>
        /// 创意导出
        /// </summary>
        internal static void IdeaExport(DBKey dbkey, List<long> aSelectUuids, ExportSelectModel _exportModel)
        {
            try
            {
                TrackingExport(EDataType.ExportIdea);
                // The idea export command is built the same way. Only its title and callback
                // differ.
                var command = CommandManager.CreateCommand(dbkey, "创意导出", IdeaExportAsync, ETaskType.ExportImport,true);
                if (command != null)
                {
                    var taskProgress = new TaskProgressBar(command, true,true);
                    // The order here must match the indexes read in IdeaExportAsync.
                    taskProgress.ShowDialog(dbkey, aSelectUuids, _exportModel);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private static void IdeaExportAsync(TaskCommand command, object[] parameters)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(null, null, "任务完成,导出操作已被取消！");
                    return;
                }
                var dbkey = parameters[0] as DBKey;
                var aSelectUuids = parameters[1] as List<long>;
                var _exportModel = parameters[2] as ExportSelectModel;
                var ideaExportCsv = new IdeaExportCsv(command, dbkey, aSelectUuids, _exportModel);
                // The boolean from ToIdeaExport chooses between the success and failure messages
                // below.
                if (ideaExportCsv.ToIdeaExport())
                {
                    command.Complate(true, null, "任务完成,文件导出成功！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("创意报表导出已添加至下载任务。");
                    });
                }
                else
                {
                    command.Complate(false, null, "任务完成,文件导出失败！");
                    InvokeHelper.Invoke(null, () =>
                    {
                        MessageDialog.Show("创意报表导出下载失败，请重试！");
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Like every callback here, an exception completes the command with a null result
                // and a generic failure message.
                command.Complate(null, null, "任务失败！");
            }
        }
        #endregion
    }
}

/*
 * Runs two batch price edits, one for the selected groups and one for the selected keywords, each
 * as a background task behind a modal progress dialog. Each public entry point creates a task
 * under its own command name and passes a positional argument array to the dialog. The matching
 * _Excute method reads that array back, calls its business-layer PriceEdit and refreshes the
 * center and tree views. It completes the task with true for success, false for failure, or null
 * for cancel or exception. Unlike the other edit commands, neither path records a tracking click.
 */
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.Common;
using System;
using System.Collections.Generic;
using Editor.Application.Manager;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomProgressBar;


namespace Editor.Application.Command
{
    public class PriceEditCommand
    {
        internal static void PriceEdit(DBKey aKey, List<long> aSelectedUuid, PriceEditModel priceEditModel)
        {
            // The command name "PriceEdit" ties this task to PriceEdit_Excute; a null result means
            // nothing runs.
            var task_command = CommandManager.CreateCommand(aKey, "PriceEdit", PriceEdit_Excute, ETaskType.Background, true);
            if (task_command != null)
            {
                var progress_bar = new TaskProgressBar(task_command, true, false);
                // The array order (key, selected ids, model) must match the indexes read in
                // PriceEdit_Excute.
                progress_bar.ShowDialog(new object[] { aKey, aSelectedUuid, priceEditModel });
            }
        }

        private static void PriceEdit_Excute(TaskCommand aTaskCommand, object[] args)
        {
            // When the object model is not initialized, the method returns without calling
            // Complate.
            if (MainModel.DBMeta.OM.NoInitialized())
                return;

            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "编辑-操作取消");
                }
                else
                {
                    var aContext = args[0] as DBKey;
                    var aSelectedUuid = args[1] as List<long>;
                    var priceEditModel = args[2] as PriceEditModel;

                    // Group prices go through the group business layer; the keyword path below
                    // uses the keyword layer with the same model type.
                    var aResult = Editor.BLL.EditorDB.BGroup.PriceEdit(aTaskCommand, aContext, aSelectedUuid, priceEditModel);

                    // Refreshing before the result test means the views update even when the edit
                    // fails.
                    MainManager.ToDisplayCenter(aContext);

                    MainManager.ToDisplayTree(aContext);

                    if (aResult.Result == true)
                    {
                        aTaskCommand.Complate(true, null, "编辑-操作完成");
                        // The advanced-edit check runs only for a successful result.
                        CheckManager.AdvEditResultCheck(aResult);
                    }
                    else
                    {
                        aTaskCommand.Complate(false, null, "编辑-操作失败");
                    }
                }
            }
            catch (Exception ex_tsk)
            {
                MainModel.DBMeta.Print.Error(ex_tsk);
                // Any exception is logged first and then ends the task with a null result, the
                // same as a cancel.
                aTaskCommand.Complate(null, null, "编辑-操作异常");
            }
        }

        internal static void KeywordPriceEdit(DBKey aKey, List<long> aSelectedUuid, PriceEditModel priceEditModel)
        {
            // This path mirrors PriceEdit but uses its own command name and executor.
            var task_command = CommandManager.CreateCommand(aKey, "KeywordPriceEdit", KeywordPriceEdit_Excute, ETaskType.Background, true);
            if (task_command != null)
            {
                var progress_bar = new TaskProgressBar(task_command, true, false);
                // The same three-element order is read back by KeywordPriceEdit_Excute.
                progress_bar.ShowDialog(new object[] { aKey, aSelectedUuid, priceEditModel });
            }
        }

        private static void KeywordPriceEdit_Excute(TaskCommand aTaskCommand, object[] args)
        {
            if (MainModel.DBMeta.OM.NoInitialized())
                return;

            try
            {
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "编辑-操作取消");
                }
                else
                {
                    var aContext = args[0] as DBKey;
                    var aSelectedUuid = args[1] as List<long>;
                    var priceEditModel = args[2] as PriceEditModel;

                    // Only the business-layer target differs from PriceEdit_Excute; the selected
                    // ids are passed as keyword ids.
                    var aResult = Editor.BLL.EditorDB.BKeyword.PriceEdit(aTaskCommand, aContext, aSelectedUuid, priceEditModel);

                    MainManager.ToDisplayCenter(aContext);

                    MainManager.ToDisplayTree(aContext);

                    if (aResult.Result == true)
                    {
                        aTaskCommand.Complate(true, null, "编辑-操作完成");
                        CheckManager.AdvEditResultCheck(aResult);
                    }
                    else
                    {
                        // A false result completes the task as failed and skips the result check.
                        aTaskCommand.Complate(false, null, "编辑-操作失败");
                    }
                }
            }
            catch (Exception ex_tsk)
            {
                MainModel.DBMeta.Print.Error(ex_tsk);
                aTaskCommand.Complate(null, null, "编辑-操作异常");
            }

        }
    }
}

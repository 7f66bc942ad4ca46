/*
 * Runs a batch logo edit on the selected items as a background task, shown behind a modal progress
 * dialog. LogoEdit records a tracking click, creates the task and hands an argument array to the
 * dialog. LogoEdit_Excute then unpacks that array by position, calls the business layer and
 * refreshes the center and tree views. It completes the task with true on success, false on
 * failure, and null on cancel or exception.
 */
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.Common;
using System;
using System.Collections.Generic;
using Editor.Application.Manager;
using Editor.Application.CustomControls.CustomProgressBar;


namespace Editor.Application.Command
{
    public class LogoEditCommand
    {
        public static void TrackingAdd(EDataType eDataType)
        {
            // The tracked label is a fixed prefix followed by the data type's attached binder
            // text.
            Jwsem.Tracking.TrackingManager.Click(Jwsem.Tracking.model.EModuleCode.PC, (long)Jwsem.Tracking.model.EPCFunctionID.BatchEdit,"客户端-编辑器-" + eDataType.GetAttachBinderData());
        }

        internal static void LogoEdit(DBKey aKey, List<long> aSelectedUuid, LogoEditModel logoEditModel)
        {
            TrackingAdd(EDataType.品牌);
            var task_command = CommandManager.CreateCommand(aKey, "LogoEdit", LogoEdit_Excute, ETaskType.Background, true);
            // If CreateCommand yields null, no dialog opens and nothing runs.
            if (task_command != null)
            {
                var progress_bar = new TaskProgressBar(task_command, true, false);
                // The array order (key, selected ids, model) must match the indexes read back in
                // LogoEdit_Excute.
                progress_bar.ShowDialog(new object[] { aKey, aSelectedUuid, logoEditModel });
            }
        }

        private static void LogoEdit_Excute(TaskCommand aTaskCommand, object[] args)
        {
            if (MainModel.DBMeta.OM.NoInitialized())
                return;
            try
            {
                // Cancellation is checked only once, before any work starts.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "编辑-操作取消");
                }
                else
                {
                    var aContext = args[0] as DBKey;
                    var aSelectedUuid = args[1] as List<long>;
                    var logoEditModel = args[2] as LogoEditModel;

                    var aResult = Editor.BLL.EditorDB.BHighlight.LogoEdit(aTaskCommand, aContext, aSelectedUuid, logoEditModel);

                    // Both views are refreshed whether or not the edit succeeded, because this
                    // happens before the result is checked.
                    MainManager.ToDisplayCenter(aContext);

                    MainManager.ToDisplayTree(aContext);

                    if (aResult.Result == true)
                    {
                        aTaskCommand.Complate(true, null, "编辑-操作完成");
                        // The advanced-edit result check runs only after a successful completion.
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
                aTaskCommand.Complate(null, null, "编辑-操作异常");
            }
        }


    }
}

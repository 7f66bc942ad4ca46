/*
 * Runs a batch phone-number edit on the selected items as a background task behind a modal
 * progress dialog. PhoneEdit records a tracking click, creates the task and passes a positional
 * argument array to the dialog. PhoneEdit_Excute reads that array back, calls the phone business
 * layer and refreshes the center and tree views. It completes the task as true, false or null for
 * success, failure, and cancel or exception.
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
    public class PhoneEditCommand
    {
        public static void TrackingAdd(EDataType eDataType)
        {
            // The tracked label joins a fixed prefix with the data type's attached binder text.
            Jwsem.Tracking.TrackingManager.Click(Jwsem.Tracking.model.EModuleCode.PC, (long)Jwsem.Tracking.model.EPCFunctionID.PhoneNumber,"客户端-编辑器-" + eDataType.GetAttachBinderData());
        }

        internal static void PhoneEdit(DBKey aKey, List<long> aSelectedUuid, PhoneEditModel phoneEditModel)
        {
            TrackingAdd(EDataType.手机号);
            var task_command = CommandManager.CreateCommand(aKey, "PhoneEdit", PhoneEdit_Excute, ETaskType.Background, true);
            // When no command is created, neither the dialog nor the edit runs.
            if (task_command != null)
            {
                var progress_bar = new TaskProgressBar(task_command, true, false);
                // Index 0 is the key, 1 the selected ids and 2 the model; PhoneEdit_Excute reads
                // them in the same order.
                progress_bar.ShowDialog(new object[] { aKey, aSelectedUuid, phoneEditModel });
            }
        }

        private static void PhoneEdit_Excute(TaskCommand aTaskCommand, object[] args)
        {
            if (MainModel.DBMeta.OM.NoInitialized())
                return;
            try
            {
                // A cancel seen before the work starts completes the task with a null result and
                // skips the edit.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, "编辑-操作取消");
                }
                else
                {
                    var aContext = args[0] as DBKey;
                    var aSelectedUuid = args[1] as List<long>;
                    var phoneEditModel = args[2] as PhoneEditModel;

                    var aResult = Editor.BLL.EditorDB.BPhone.PhoneEdit(aTaskCommand, aContext, aSelectedUuid, phoneEditModel);

                    // The refresh runs before the result test, so the views update on failure too.
                    MainManager.ToDisplayCenter(aContext);

                    MainManager.ToDisplayTree(aContext);

                    if (aResult.Result == true)
                    {
                        aTaskCommand.Complate(true, null, "编辑-操作完成");
                        // The result check happens only on success, after the task is marked
                        // complete.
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

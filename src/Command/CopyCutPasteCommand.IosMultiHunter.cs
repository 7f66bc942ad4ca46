/*
 * Runs clipboard copy, cut and paste for two resource kinds as finite tasks shown in a progress
 * dialog. Each entry method records a tracking call and builds a task with
 * CommandManager.CreateCommand around a delegate. When a command comes back, it opens a
 * TaskProgressBar whose ShowDialog argument array becomes the delegate's param array. Copy and cut
 * only clear the clipboard and record the selection in CopyCutPasteHelper. Paste calls a
 * business-layer Paste, refreshes the center and tree displays, and clears the helper after a
 * successful cut-paste.
 */
using System;
using System.Collections.Generic;
using CommEnum = Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Application.Manager;
using Editor.Application.CustomControls.CustomProgressBar;
using Pro.Common.Tools;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        /// <summary>
        /// Pastes the copied or cut items described by aCopyCutPasteModel under the parents in
        /// aParentUuidList. The work happens inside the task delegate, not directly in this method.
        /// </summary>
        internal static void PasteResourceForSenioris(DBKey aDBKey, List<long> aParentUuidList, CopyCutPasteModel aCopyCutPasteModel)
        {
            TrackingPaste(CommEnum.EDataType.AdSeniorIos);

            // The delegate receives the array passed to ShowDialog below, so indexes 0, 1 and 2
            // must stay DBKey, parent list and model in that order. Reordering either side makes
            // the as-casts yield null.
            var command = CommandManager.CreateCommand(aDBKey, Language.GetText("curProcess_0"), delegate (TaskCommand task, object[] param)
            {
                try
                {
                    // A cancelled task ends before any data is touched, with a null result, the
                    // same result used for exceptions.
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_Selected"));
                        return;
                    }
                    DBKey dbKey = param[0] as DBKey;
                    List<long> parentUuidList = param[1] as List<long>;
                    CopyCutPasteModel copyCutPasteModel = param[2] as CopyCutPasteModel;
                    bool isSuccess = BLL.EditorDB.BSeniorIosMulti.Paste(task, dbKey, parentUuidList, copyCutPasteModel);
                    // Both displays are refreshed whether Paste returned true or false, and before
                    // the task is completed.
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);

                    if (isSuccess)
                    {
                        // Only a successful cut clears the helper, so the cut selection is dropped
                        // after one paste while copy data stays for further pastes.
                        if (copyCutPasteModel.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }
                        // The first Complate argument carries the outcome: true for success, false
                        // for a reported failure, null for cancel or exception.
                        task.Complate(true, null, StaticDatas.GetLanguage.GetText("Common_PC_Success"));
                    }
                    else
                    {
                        task.Complate(false, null, StaticDatas.GetLanguage.GetText("Common_PC_Failed"));
                    }
                }
                catch (Exception ex)
                {
                    // Errors from Paste or from the display refresh are logged and turned into a
                    // null completion instead of propagating out of the delegate.
                    LogHelper.LogManager.Print.Error(ex);
                    task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_PC_Exc"));
                }
            }, CommEnum.ETaskType.Finite, true);
            // Nothing is shown when CreateCommand returns null.
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(new object[] { aDBKey, aParentUuidList, aCopyCutPasteModel });
            }
        }

        /// <summary>
        /// Marks the selected items as copied; no data is written to the database here.
        /// </summary>
        internal static void CopyResourceForSeniorHunters(DBKey aDBKey, List<long> aSelectUuids, ExportSelectModel aExportSelectModel)
        {
            TrackingCopy(CommEnum.EDataType.AdHunter);

            var command = CommandManager.CreateCommand(aDBKey, Language.GetText("curProcess_1"), delegate (TaskCommand task, object[] param)
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_Selected"));
                        return;
                    }
                    DBKey dbKey = param[0] as DBKey;
                    List<long> selectUuids = param[1] as List<long>;
                    ExportSelectModel exportSelectModel = param[2] as ExportSelectModel;
                    // The MyClipboard clear goes through the current WPF Application's dispatcher
                    // at Normal priority, so it runs on the UI thread even when the task delegate
                    // does not.
                    InvokeHelper.Invoke(System.Windows.Application.Current, () => { MyClipboard.Clear(); }, System.Windows.Threading.DispatcherPriority.Normal);
                    // Records Copy as the edit type with the source key and selected ids. A later
                    // paste reads EditType from its model to decide whether to clear the helper.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, CommEnum.EDataType.AdHunter, dbKey, selectUuids);
                    task.Complate(true, null, StaticDatas.GetLanguage.GetText("Common_C_Success"));
                }
                catch (Exception ex)
                {
                    LogHelper.LogManager.Print.Error(ex);
                    task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_C_Exc"));
                }
            }, CommEnum.ETaskType.Finite, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(new object[] { aDBKey, aSelectUuids, aExportSelectModel });
            }
        }

        /// <summary>
        /// Differs from the copy method only in its tracking call, task title and the Cut type
        /// given to SetData. No items are removed at this point.
        /// </summary>
        internal static void CutResourceForSeniorHunters(DBKey aDBKey, List<long> aSelectUuids, ExportSelectModel aExportSelectModel)
        {
            TrackingCut(CommEnum.EDataType.AdHunter);

            var command = CommandManager.CreateCommand(aDBKey, Language.GetText("curProcess_2"), delegate (TaskCommand task, object[] param)
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_Selected"));
                        return;
                    }
                    DBKey dbKey = param[0] as DBKey;
                    List<long> selectUuids = param[1] as List<long>;
                    ExportSelectModel exportSelectModel = param[2] as ExportSelectModel;
                    InvokeHelper.Invoke(System.Windows.Application.Current, () => { MyClipboard.Clear(); }, System.Windows.Threading.DispatcherPriority.Normal);
                    // Storing Cut here is what makes a later successful paste clear the helper.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, CommEnum.EDataType.AdHunter, dbKey, selectUuids);
                    task.Complate(true, null, StaticDatas.GetLanguage.GetText("Common_C_Success"));
                }
                catch (Exception ex)
                {
                    LogHelper.LogManager.Print.Error(ex);
                    task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_C_Exc"));
                }
            }, CommEnum.ETaskType.Finite, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                progressBar.ShowDialog(new object[] { aDBKey, aSelectUuids, aExportSelectModel });
            }
        }

        /// <summary>
        /// Same flow as the other paste method, but it uses BSeniorHunter and takes its task title
        /// from Language.LblCurProcessName rather than a text key.
        /// </summary>
        internal static void PasteResourceForSeniorHunters(DBKey aDBKey, List<long> aParentUuidList, CopyCutPasteModel aCopyCutPasteModel)
        {
            TrackingPaste(CommEnum.EDataType.AdHunter);

            var command = CommandManager.CreateCommand(aDBKey, Language.LblCurProcessName, delegate (TaskCommand task, object[] param)
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_Selected"));
                        return;
                    }
                    DBKey dbKey = param[0] as DBKey;
                    List<long> parentUuidList = param[1] as List<long>;
                    CopyCutPasteModel copyCutPasteModel = param[2] as CopyCutPasteModel;
                    // The boolean returned here selects the success or failure message. An
                    // exception skips both and lands in the catch block.
                    bool isSuccess = BLL.EditorDB.BSeniorHunter.Paste(task, dbKey, parentUuidList, copyCutPasteModel);
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);

                    if (isSuccess)
                    {
                        if (copyCutPasteModel.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }
                        task.Complate(true, null, StaticDatas.GetLanguage.GetText("Common_PC_Success"));
                    }
                    else
                    {
                        task.Complate(false, null, StaticDatas.GetLanguage.GetText("Common_PC_Failed"));
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogManager.Print.Error(ex);
                    // Logged exceptions end the task with a null result, so the dialog shows the
                    // exception message rather than the failure one.
                    task.Complate(null, null, StaticDatas.GetLanguage.GetText("Common_PC_Exc"));
                }
            }, CommEnum.ETaskType.Finite, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                // The array order must match the casts at indexes 0 to 2 inside the delegate.
                progressBar.ShowDialog(new object[] { aDBKey, aParentUuidList, aCopyCutPasteModel });
            }
        }
    }
}

/*
 * Runs batch word edits as background commands that show a progress dialog. Each Hunter command
 * method first records the edit kind for GhsWordPair. It then asks CommandManager for a
 * TaskCommand bound to the matching Work method, and shows a TaskProgressBar with the key, the
 * selected uuids and the edit model. Each Work method checks for cancellation and calls the
 * business layer. It then refreshes the center and tree displays for the key and reports the
 * outcome through Complate. IosMultiWordDeleteWork follows the same steps but calls
 * BSeniorIosMulti instead of BSeniorHunter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;

namespace Editor.Application.Command
{
    /// <summary>
    /// 指令类-词编辑指令-词删除编辑-批量编辑指令
    /// </summary>
    public partial class WordEditCommand
    {
        #region 删除编辑

        /// <summary>
        /// 执行词删除-线程
        /// </summary>
        private static void IosMultiWordDeleteWork(TaskCommand aTaskCmd, object[] aArgs)
        {
            try
            {
                // A cancel seen here completes the command with a null status and skips both the
                // business call and the display refresh.
                if (aTaskCmd.IsCancel)
                {
                    aTaskCmd.Complate(null, null, "操作被取消;Taskcommand is cancel");
                    return;
                }
                // The workers read aArgs in this order: key, selected uuid list, edit model. A
                // value of the wrong type becomes null through the as cast and does not throw
                // here.
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordDeleteEditModel aModel = aArgs[2] as WordDeleteEditModel;

                AdvEditResult aResult = BSeniorIosMulti.WordDelete(aTaskCmd, aKey, aSelectedUuid, aModel);
                // The center and tree are refreshed for the key whether or not aResult reports
                // success.
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                // Across this file, the first argument of Complate has three values: true on
                // success, false when the result reports failure, and null on cancel or exception.
                if (aResult.Result)
                {
                    aTaskCmd.Complate(true, null, "操作完成!");
                    // The result check runs only after a successful edit, once the command has
                    // already been completed.
                    CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTaskCmd.Complate(false, null, "操作失败!");
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
                // An exception anywhere above, including one during the refresh, still completes
                // the command, with a null status.
                aTaskCmd.Complate(null, null, "操作失败!");
            }
        }
        #endregion 删除编辑

        #region 替换编辑

        /// <summary>
        /// 执行词替换-指令
        /// </summary>
        internal static void HunterWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aEditModel)
        {
            // Tracking runs before the command is created, so the edit kind is recorded even when
            // CreateCommand returns null.
            TrackingReplace(EDataType.GhsWordPair);
            // HunterWordReplaceWork is the worker bound to this command, and 自动替换 is its title.
            TaskCommand task = CommandManager.CreateCommand(aKey, "自动替换",
               HunterWordReplaceWork, ETaskType.指令_高级编辑, true
               );
            // When CreateCommand returns null, no progress dialog is shown.
            if (task != null)
            {
                TaskProgressBar progress = new TaskProgressBar(task, true,false,false);
                // The values are passed in the order in which HunterWordReplaceWork reads aArgs:
                // key, uuids, model.
                progress.ShowDialog(aKey, aSelectedUuid, aEditModel);
            }
        }

        /// <summary>
        /// 执行词替换-线程
        /// </summary>
        private static void HunterWordReplaceWork(TaskCommand aTaskCmd, object[] aArgs)
        {
            try
            {
                if (aTaskCmd.IsCancel)
                {
                    aTaskCmd.Complate(null, null, "操作被取消;Taskcommand is cancel");
                    return;
                }
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordReplaceEditModel aModel = aArgs[2] as WordReplaceEditModel;

                // The steps match IosMultiWordDeleteWork, except that the business call goes to
                // BSeniorHunter.WordReplace.
                AdvEditResult aResult = BSeniorHunter.WordReplace(aTaskCmd, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTaskCmd.Complate(true, null, "操作完成!");
                    CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTaskCmd.Complate(false, null, "操作失败!");
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
                aTaskCmd.Complate(null, null, "操作失败!");
            }
        }
        #endregion 替换编辑

        #region 插入编辑

        /// <summary>
        /// 执行词插入-指令
        /// </summary>
        internal static void HunterWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aEditModel)
        {
            // Insert mirrors the replace command and differs only in the tracking call, the title
            // and the worker.
            TrackingInsert(EDataType.GhsWordPair);
            TaskCommand task = CommandManager.CreateCommand(aKey, "自动插入",
               HunterWordInsertWork, ETaskType.指令_高级编辑, true
               );
            if (task != null)
            {
                TaskProgressBar progress = new TaskProgressBar(task, true, false, false);
                progress.ShowDialog(aKey, aSelectedUuid, aEditModel);
            }
        }

        /// <summary>
        /// 执行词插入-线程
        /// </summary>
        private static void HunterWordInsertWork(TaskCommand aTaskCmd, object[] aArgs)
        {
            try
            {
                if (aTaskCmd.IsCancel)
                {
                    aTaskCmd.Complate(null, null, "操作被取消;Taskcommand is cancel");
                    return;
                }
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordInsertEditModel aModel = aArgs[2] as WordInsertEditModel;

                // Compared with the replace worker, only the model type and the business call
                // differ.
                AdvEditResult aResult = BSeniorHunter.WordInsert(aTaskCmd, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTaskCmd.Complate(true, null, "操作完成!");
                    CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTaskCmd.Complate(false, null, "操作失败!");
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
                aTaskCmd.Complate(null, null, "操作失败!");
            }
        }
        #endregion 插入编辑

        #region 删除编辑

        /// <summary>
        /// 执行词删除-指令
        /// </summary>
        internal static void HunterWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aEditModel)
        {
            // Delete mirrors replace and insert, using TrackingDelete and the 自动删除 title.
            TrackingDelete(EDataType.GhsWordPair);
            TaskCommand task = CommandManager.CreateCommand(aKey, "自动删除",
               HunterWordDeleteWork, ETaskType.指令_高级编辑, true
               );
            if (task != null)
            {
                TaskProgressBar progress = new TaskProgressBar(task, true, false, false);
                progress.ShowDialog(aKey, aSelectedUuid, aEditModel);
            }
        }

        /// <summary>
        /// 执行词删除-线程
        /// </summary>
        private static void HunterWordDeleteWork(TaskCommand aTaskCmd, object[] aArgs)
        {
            try
            {
                if (aTaskCmd.IsCancel)
                {
                    aTaskCmd.Complate(null, null, "操作被取消;Taskcommand is cancel");
                    return;
                }
                DBKey aKey = aArgs[0] as DBKey;
                List<long> aSelectedUuid = aArgs[1] as List<long>;
                WordDeleteEditModel aModel = aArgs[2] as WordDeleteEditModel;

                // This takes the same WordDeleteEditModel type as the BSeniorIosMulti call in
                // IosMultiWordDeleteWork, but goes to BSeniorHunter.
                AdvEditResult aResult = BSeniorHunter.WordDelete(aTaskCmd, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (aResult.Result)
                {
                    aTaskCmd.Complate(true, null, "操作完成!");
                    CheckManager.AdvEditResultCheck(aResult);
                }
                else
                {
                    aTaskCmd.Complate(false, null, "操作失败!");
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
                aTaskCmd.Complate(null, null, "操作失败!");
            }
        }
        #endregion 删除编辑
    }
}

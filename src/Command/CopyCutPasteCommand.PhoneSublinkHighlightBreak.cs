/*
 * Starts copy, cut and paste operations on phone, sublink, highlight and break items of a tree as
 * background tasks. Each internal entry method records a tracking event, asks CommandManager for a
 * TaskCommand bound to a private worker, and, if one is returned, opens a TaskProgressBar with the
 * entry's three arguments. Copy and cut workers change no stored items: they empty the shared
 * CopyCutPasteHelper and record the operation kind, data type, tree key and selected ids in it.
 * Paste workers pass a CopyCutPasteModel to BPhone, BSublink or BHighlight, refresh the center and
 * tree views, and empty the shared state only after a successful paste of cut data. Workers report
 * through Complate with true on success, false on a failed paste, and null on cancellation or
 * exception.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain;
using CommEnum = Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using System;
using System.Collections.Generic;

namespace Editor.Application.Command
{
    /// <summary>
    /// 复制/剪切 单据节点时，用到的异步方法
    /// </summary>
    public partial class CopyCutPasteCommand
    {
        #region ====复制/剪切 音标

        /// <summary>
        /// 剪切接口
        /// </summary>
        internal static void CutPhone(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // Tracking runs before the task is created, so the cut is recorded even when
            // CreateCommand returns null and nothing else happens.
            TrackingCut(CommEnum.EDataType.Phone); // 埋点 - 剪切 - 音标
            // CutPhone_Work is passed as the worker delegate rather than being called here, so the
            // actual work runs inside the task that the progress dialog drives.
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Cut", CutPhone_Work, CommEnum.ETaskType.SampleDB, true);
            // A null task means no command was created; the method then returns silently, with no
            // dialog and no change to the shared copy/cut state.
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 剪切接口的核心处理过程
        /// </summary>
        private static void CutPhone_Work(TaskCommand aTask, object[] aParams)
        {
            // When this check returns true, the worker returns before the try block, so the shared
            // state is untouched and no Complate call is made from this method.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                // The cancel check comes before any parameter is read, so a task cancelled before
                // it starts leaves the previously copied or cut selection in place and reports
                // null with a cancel message.
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                // The parameters are read by position, in the same order this class's entry method
                // hands them to ShowDialog: tree key, selected ids, then the export selection. An
                // "as" cast yields null instead of throwing if an element has another type.
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                ExportSelectModel aSelect = aParams[2] as ExportSelectModel;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // Clear runs first so the helper holds only this selection. For example, cutting
                // phone ids [11, 12] stores (Cut, Phone, key, [11, 12]), which replaces any
                // earlier copy of another data type.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, CommEnum.EDataType.Phone, aTreeDBKey, aSelectUuids);
                // The three Complate states mean: true when the request was recorded, false when a
                // paste fails, and null when the task was cancelled or an exception was thrown.
                aTask.Complate(true, null, "剪切 完成");
            }
            catch (Exception ex)
            {
                // Any exception from reading the parameters or from the helper is logged and
                // reported as a null result, so it does not escape the task.
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "剪切 异常");
            }
        }



        /// <summary>
        /// 粘贴接口
        /// </summary>
        internal static void PastePhone(DBKey aTreeDBKey, List<long> aParentUuidList, CopyCutPasteModel aCopyCutPaste)
        {
            // Tracking is recorded before the task exists, as in the cut entry; a null task still
            // counts as a paste attempt.
            TrackingPaste(CommEnum.EDataType.Phone); // 埋点 - 粘贴 - 音标
            // The paste task is created against the target tree's key. aParentUuidList names the
            // nodes that receive the pasted items, not the source selection.
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Paste", PastePhone_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aParentUuidList, aCopyCutPaste);
            }
        }
        /// <summary>
        /// 粘贴接口的核心处理过程
        /// </summary>
        private static void PastePhone_Work(TaskCommand aTask, object[] aParams)
        {
            // Paste is gated on its own item in the same way as copy and cut; a true result skips
            // the paste with no completion call here.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.粘贴)) { return; }
            try
            {
                // Cancelling before the work starts leaves both the target tree and the shared cut
                // data unchanged.
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aParentUuidList = aParams[1] as List<long>;
                CopyCutPasteModel aCopyCutPaste = aParams[2] as CopyCutPasteModel;
                // BPhone.Paste receives the task as well, so it can observe the same task during
                // the paste. Its boolean result alone decides the success or failure branch below.
                bool isOk = BPhone.Paste(aTask, aTreeDBKey, aParentUuidList, aCopyCutPaste);
                // Both views are refreshed before the result is examined, so they reflect whatever
                // the paste changed, even when it reports failure.
                MainManager.ToDisplayCenter(aTreeDBKey);
                MainManager.ToDisplayTree(aTreeDBKey);
                // Only a successful paste can empty the shared state. After a failure, the cut
                // data stays available for another attempt.
                if (isOk)
                {
                    // Copy data is kept after pasting, so it can be pasted again. Cut data is
                    // cleared, so a cut selection is pasted at most once. Example: cut then paste
                    // gives true and Clear; copy then paste twice gives two successes and the data
                    // is kept. A null aCopyCutPaste would throw here and end in the exception
                    // branch.
                    if (aCopyCutPaste.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear(); // 全局变量，以保持同步，不阻塞线程
                    }
                    aTask.Complate(true, null, "粘贴 完成");
                }
                else
                {
                    // A false result from BPhone.Paste is reported as a failure (false), which is
                    // different from the null result used for exceptions.
                    aTask.Complate(false, null, "粘贴 执行过程中出现问题");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from BPhone.Paste or from either refresh are logged and reported as
                // null. In that case the shared cut data is not cleared.
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "粘贴 异常");
            }
        }

        #endregion

        #region ====复制/剪切 中文连读

        /// <summary>
        /// 复制接口
        /// </summary>
        internal static void CopySublink(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // The sublink region repeats the phone pattern and adds a copy entry. The data type
            // passed here, Sublink, is what makes the later paste go to BSublink.
            TrackingCopy(CommEnum.EDataType.Sublink); // 埋点 - 复制 - 中文连读
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Copy", CopySublink_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 复制接口的核心处理过程
        /// </summary>
        private static void CopySublink_Work(TaskCommand aTask, object[] aParams)
        {
            // Copy is gated on the copy item; a true result returns before the cancel check and
            // before any state change.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                ExportSelectModel aSelect = aParams[2] as ExportSelectModel;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // Copy and cut of sublinks differ only in the operation kind stored here. That
                // kind later becomes EditType, which decides whether the paste clears the shared
                // state.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, CommEnum.EDataType.Sublink, aTreeDBKey, aSelectUuids);
                aTask.Complate(true, null, "复制 完成");
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "复制 异常");
            }
        }



        /// <summary>
        /// 剪切接口
        /// </summary>
        internal static void CutSublink(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // The cut entry creates its own task and dialog, independent of any earlier copy task.
            // The worker clears the previous selection when it runs.
            TrackingCut(CommEnum.EDataType.Sublink); // 埋点 - 剪切 - 中文连读
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Cut", CutSublink_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 剪切接口的核心处理过程
        /// </summary>
        private static void CutSublink_Work(TaskCommand aTask, object[] aParams)
        {
            // This worker checks VipItemEnum.复制 before doing anything; a true result skips the cut
            // and makes no completion call.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                ExportSelectModel aSelect = aParams[2] as ExportSelectModel;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // Storing Cut here means that a later successful PasteSublink clears the helper,
                // so the cut sublinks cannot be pasted a second time.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, CommEnum.EDataType.Sublink, aTreeDBKey, aSelectUuids);
                aTask.Complate(true, null, "剪切 完成");
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "剪切 异常");
            }
        }



        /// <summary>
        /// 粘贴接口
        /// </summary>
        internal static void PasteSublink(DBKey aTreeDBKey, List<long> aParentUuidList, CopyCutPasteModel aCopyCutPaste)
        {
            // The paste entry mirrors PastePhone. Only the tracking type and the worker differ.
            TrackingPaste(CommEnum.EDataType.Sublink); // 埋点 - 粘贴 - 中文连读
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Paste", PasteSublink_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aParentUuidList, aCopyCutPaste);
            }
        }
        /// <summary>
        /// 粘贴接口的核心处理过程
        /// </summary>
        private static void PasteSublink_Work(TaskCommand aTask, object[] aParams)
        {
            // When the paste item check returns true, the worker returns before reading its
            // parameters.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.粘贴)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aParentUuidList = aParams[1] as List<long>;
                CopyCutPasteModel aCopyCutPaste = aParams[2] as CopyCutPasteModel;
                // BSublink.Paste does the database work and returns one success flag for all the
                // parents in aParentUuidList.
                bool isOk = BSublink.Paste(aTask, aTreeDBKey, aParentUuidList, aCopyCutPaste);
                MainManager.ToDisplayCenter(aTreeDBKey);
                MainManager.ToDisplayTree(aTreeDBKey);
                if (isOk)
                {
                    // Unlike the copy and cut workers, this Clear runs directly on the task's
                    // thread instead of going through InvokeHelper.
                    if (aCopyCutPaste.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear(); // 全局变量，以保持同步，不阻塞线程
                    }
                    aTask.Complate(true, null, "粘贴 完成");
                }
                else
                {
                    aTask.Complate(false, null, "粘贴 执行过程中出现问题");
                }
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "粘贴 异常");
            }
        }

        #endregion

        #region ====复制/剪切 高亮

        /// <summary>
        /// 复制接口
        /// </summary>
        internal static void CopyHighlight(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // The highlight region follows the same entry, worker and Complate pattern, with
            // Highlight as the data type.
            TrackingCopy(CommEnum.EDataType.Highlight); // 埋点 - 复制 - 高亮
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Copy", CopyHighlight_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 复制接口的核心处理过程
        /// </summary>
        private static void CopyHighlight_Work(TaskCommand aTask, object[] aParams)
        {
            // A true result from the copy gate ends the worker without touching
            // CopyCutPasteHelper.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                ExportSelectModel aSelect = aParams[2] as ExportSelectModel;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // This stores Copy with the Highlight type, so a later paste keeps the data and it
                // can be pasted again into other parents.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, CommEnum.EDataType.Highlight, aTreeDBKey, aSelectUuids);
                aTask.Complate(true, null, "复制 完成");
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "复制 异常");
            }
        }



        /// <summary>
        /// 剪切接口
        /// </summary>
        internal static void CutHighlight(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // The task title "Cut" and the worker choice are the only things that separate this
            // entry from CopyHighlight.
            TrackingCut(CommEnum.EDataType.Highlight); // 埋点 - 剪切 - 高亮
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Cut", CutHighlight_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 剪切接口的核心处理过程
        /// </summary>
        private static void CutHighlight_Work(TaskCommand aTask, object[] aParams)
        {
            // The cut worker runs the same copy-item gate before it does anything.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                ExportSelectModel aSelect = aParams[2] as ExportSelectModel;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // Cut highlights stay in the helper until a successful paste or a new copy or cut
                // replaces them.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, CommEnum.EDataType.Highlight, aTreeDBKey, aSelectUuids);
                aTask.Complate(true, null, "剪切 完成");
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "剪切 异常");
            }
        }



        /// <summary>
        /// 粘贴接口
        /// </summary>
        internal static void PasteHighlight(DBKey aTreeDBKey, List<long> aParentUuidList, CopyCutPasteModel aCopyCutPaste)
        {
            // The paste entry for highlights. The stored model, not this method, carries whether
            // the source was a copy or a cut.
            TrackingPaste(CommEnum.EDataType.Highlight); // 埋点 - 粘贴 - 高亮
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Paste", PasteHighlight_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aParentUuidList, aCopyCutPaste);
            }
        }
        /// <summary>
        /// 粘贴接口的核心处理过程
        /// </summary>
        private static void PasteHighlight_Work(TaskCommand aTask, object[] aParams)
        {
            // A true result from the paste gate returns before the cancel check and before any
            // view refresh.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.粘贴)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aParentUuidList = aParams[1] as List<long>;
                CopyCutPasteModel aCopyCutPaste = aParams[2] as CopyCutPasteModel;
                // BHighlight.Paste performs the insert; the refresh calls that follow run whether
                // it returns true or false.
                bool isOk = BHighlight.Paste(aTask, aTreeDBKey, aParentUuidList, aCopyCutPaste);
                MainManager.ToDisplayCenter(aTreeDBKey);
                MainManager.ToDisplayTree(aTreeDBKey);
                if (isOk)
                {
                    // Clearing happens only for cut data and only after success. A failed paste of
                    // a cut leaves the data ready for a retry.
                    if (aCopyCutPaste.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear(); // 全局变量，以保持同步，不阻塞线程
                    }
                    aTask.Complate(true, null, "粘贴 完成");
                }
                else
                {
                    aTask.Complate(false, null, "粘贴 执行过程中出现问题");
                }
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "粘贴 异常");
            }
        }

        #endregion

        #region ====复制/剪切 停顿

        /// <summary>
        /// 复制接口
        /// </summary>
        internal static void CopyBreak(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // The break region has copy and cut entries only, and the tracking type is Break.
            TrackingCopy(CommEnum.EDataType.Break); // 埋点 - 复制 - 停顿
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Copy", CopyBreak_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 复制接口的核心处理过程
        /// </summary>
        private static void CopyBreak_Work(TaskCommand aTask, object[] aParams)
        {
            // The copy worker for breaks uses the same copy-item gate as the other copy workers.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                // Only the tree key and the selected ids are read from the parameter array here.
                // The export selection passed to ShowDialog stays in the array unread.
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // Break copies are stored with the Break type, which tells a later paste which
                // kind of data the selected ids refer to.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, CommEnum.EDataType.Break, aTreeDBKey, aSelectUuids);
                aTask.Complate(true, null, "复制 完成");
            }
            catch (Exception ex)
            {
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "复制 异常");
            }
        }



        /// <summary>
        /// 剪切接口
        /// </summary>
        internal static void CutBreak(DBKey aTreeDBKey, List<long> aSelectUuids, ExportSelectModel aSelect)
        {
            // Tracking records a Break cut before the task is requested.
            TrackingCut(CommEnum.EDataType.Break); // 埋点 - 剪切 - 停顿
            TaskCommand task = CommandManager.CreateCommand(aTreeDBKey, "Cut", CutBreak_Work, CommEnum.ETaskType.SampleDB, true);
            if (task != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(task, true, false);
                dialog.ShowDialog(aTreeDBKey, aSelectUuids, aSelect);
            }
        }
        /// <summary>
        /// 剪切接口的核心处理过程
        /// </summary>
        private static void CutBreak_Work(TaskCommand aTask, object[] aParams)
        {
            // As in the other cut workers, the check uses VipItemEnum.复制; a true result skips the
            // whole cut.
            if (ShenmaDataManager.VipControlLogic(VipItemEnum.复制)) { return; }
            try
            {
                if (aTask.IsCancel) { aTask.Complate(default(bool?), null, "已取消"); return; }
                DBKey aTreeDBKey = aParams[0] as DBKey;
                List<long> aSelectUuids = aParams[1] as List<long>;
                InvokeHelper.Invoke(App.Current, () => { CopyCutPasteHelper.Clear(); }); // 全局变量，以保持同步，不阻塞线程
                // Clearing first and then storing Cut with Break means the helper now refers only
                // to these break ids.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, CommEnum.EDataType.Break, aTreeDBKey, aSelectUuids);
                aTask.Complate(true, null, "剪切 完成");
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as null. Because Clear may already have run, the
                // helper can be left empty after an exception.
                PubMaster.Current.Print.Error(ex);
                aTask.Complate(default(bool?), null, "剪切 异常");
            }
        }

        #endregion
    }
}

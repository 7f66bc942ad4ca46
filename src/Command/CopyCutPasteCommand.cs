/*
 * Runs clipboard copy, cut and paste for plans, groups and keywords as tasks shown in a progress
 * dialog. Each internal entry method first sends a tracking click, then asks CommandManager for a
 * TaskCommand bound to a private worker, and shows a TaskProgressBar with an object array that the
 * worker unpacks by position. The copy and cut workers export the selection through a per-type
 * clipboard exporter and, only on success, record it in CopyCutPasteHelper as COPY or CUT. The
 * paste workers call the per-type Paste, refresh the center and tree views, and clear
 * CopyCutPasteHelper after a successful paste of CUT data. Every worker ends with task.Complate:
 * true on success, false on a reported failure, and null on cancellation or an exception.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.CommEnum;
using Editor.BLL.EditorDB;
using Editor.Application.Manager;
using Pro.Common;
using Editor.Domain.Common.Export;
using Editor.Application.CustomControls.CustomProgressBar;
using Privonex.Tracking;
using Privonex.Tracking.model;
using Editor.Application.Runtime;

namespace Editor.Application.Command
{
    /// <summary>
    /// Provide methods for copying,cutting and pasting plans, groups and keywords
    /// </summary>
    public partial class CopyCutPasteCommand
    {
        #region Send log to server

        /// <summary>
        /// Send command copy log to server
        /// </summary>
        /// <param name="eDataType">Edit data type</param>
        public static void TrackingCopy(EDataType eDataType)
        {
            // Builds the label by appending eDataType.GetAttachBinderData() to a looked-up string.
            // The copy, cut and paste methods each pass their own action code (160, 161, 162), so
            // only the code and label differ between them.
            TrackingManager.Click(EModuleCode.EDITOR, 160, ProtectionRuntime.Strings.Get(84800) + eDataType.GetAttachBinderData(), default(EDepth), "");
        }
        /// <summary>
        /// Send command cut log to server
        /// </summary>
        /// <param name="eDataType">Edit data type</param>
        public static void TrackingCut(EDataType eDataType)
        {
            // Same as TrackingCopy except for action code 161 and its own label string.
            TrackingManager.Click(EModuleCode.EDITOR, 161, ProtectionRuntime.Strings.Get(84808) + eDataType.GetAttachBinderData(), default(EDepth), "");
        }
        /// <summary>
        /// Send command paste log to server
        /// </summary>
        /// <param name="eDataType">Edit data type</param>
        public static void TrackingPaste(EDataType eDataType)
        {
            // Same as TrackingCopy except for action code 162 and its own label string.
            TrackingManager.Click(EModuleCode.EDITOR, 162, ProtectionRuntime.Strings.Get(84816) + eDataType.GetAttachBinderData(), default(EDepth), "");
        }

        #endregion

        #region -Plan-

        /// <summary>
        /// clipboard current plan
        /// </summary>
        internal static void CopyPlan(DBKey key, List<long> aSelectUuids, ExportSelectModel exportOption)
        {
            // Tracking is sent before the task exists, so the click is logged even when
            // CreateCommand returns null or the user cancels.
            TrackingCopy(EDataType.PLAN);
            // Binds CopyPlanWork as the work to run. A null result means no task was created, and
            // the null check below then skips showing any dialog.
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(84824), CopyPlanWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                // The array order (key, selection, options) must match the indices CopyPlanWork
                // reads: 0 for the DBKey, 1 for the uuid list and 2 for the ExportSelectModel.
                taskProgressBar.ShowDialog(new object[] { key, aSelectUuids, exportOption });
            }
        }

        /// <summary>
        /// clipboard current plan
        /// </summary>
        private static void CopyPlanWork(TaskCommand task, object[] args)
        {
            // The body runs only when Skip(3084) returns false. When it returns true, the method
            // returns without calling Complate.
            if (ProtectionRuntime.Strings.Skip(3084)) { }
            else {
                try
                {
                    // Cancellation is checked only once, before any export work starts. Completing
                    // with null keeps it apart from the true/false results used for success and
                    // failure.
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(84840), 0);
                        return;
                    }

                    // The `as` casts yield null on a type mismatch instead of throwing, so a
                    // wrongly ordered args array is not detected at this point.
                    DBKey Key = args[0] as DBKey;

                    List<long> aSelectUuids = args[1] as List<long>;

                    ExportSelectModel exportOption = args[2] as ExportSelectModel;   

                    // The exporter also receives the task, so it can report progress against the
                    // same dialog.
                    PlanExportClipboard PlanExport = new PlanExportClipboard(task, Key, aSelectUuids, exportOption);
                    if (PlanExport.ExportToClipboard())
                    {
                        // CopyCutPasteHelper is updated only after the export succeeds, so a
                        // failed export leaves the previously recorded selection untouched.
                        // Marking it COPY means a later paste does not clear it.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.COPY, EDataType.PLAN, Key, aSelectUuids);
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(84848), 0);
                    }
                    else
                    {
                        // The exporter returned false without throwing, so the task completes with
                        // an explicit false result.
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(84856), 0);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the task is still completed, with null as for
                    // cancellation, so a failure never leaves the task without a result.
                    RuntimeLog.GetLogger().Print.Error(ex);
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(84864), 0);
                }
            }

        }

        /// <summary>
        /// cut current plan
        /// </summary>
        internal static void CutPlan(DBKey key, List<long> aSelectUuids, ExportSelectModel exportOption)
        {
            // Identical to CopyPlan except for the cut tracking code, the task label string and
            // the worker bound to the task.
            TrackingCut(EDataType.PLAN);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(84872), CutPlanWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aSelectUuids, exportOption });
            }
        }

        /// <summary>
        /// cut current plan
        /// </summary>
        private static void CutPlanWork(TaskCommand task, object[] args)
        {
            // The work runs only when Skip(3088) returns false.
            if (ProtectionRuntime.Strings.Skip(3088)) { }
            else {
                try
                {
                    if (task.IsCancel)
                    {
                        // As in the copy path, a cancel requested before the export starts ends
                        // the task with a null result.
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(84888), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aSelectUuids = args[1] as List<long>;
                    ExportSelectModel exportOption = args[2] as ExportSelectModel;
                    // Cutting exports exactly as copying does. This worker removes nothing itself
                    // and differs from CopyPlanWork only in the state it records.
                    PlanExportClipboard PlanExport = new PlanExportClipboard(task, Key, aSelectUuids, exportOption);
                    if (PlanExport.ExportToClipboard())
                    {
                        // The CUT marker is what PastePlanWork checks after a successful paste to
                        // decide whether to clear the helper state.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.CUT, EDataType.PLAN, Key, aSelectUuids);
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(84896), 0);
                    }
                    else
                    {
                        // On a failed export the helper keeps whatever selection it held before.
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(84904), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // The exception is logged and the task completed with null, matching the other
                    // workers.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(84912), 0);
                }
            }
        }

        /// <summary>
        /// Paste plan
        /// </summary>
        internal static void PastePlan(DBKey key, CopyCutPasteModel copyCutPasteModel)
        {
            // Unlike group and keyword paste, plan paste takes no parent uuid list, so only the
            // key and the model go into the args array.
            TrackingPaste(EDataType.PLAN);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(84920), PastePlanWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                // PastePlanWork reads index 0 as the DBKey and index 1 as the CopyCutPasteModel.
                taskProgressBar.ShowDialog(new object[] { key, copyCutPasteModel });
            }
        }

        /// <summary>
        /// Paste plan
        /// </summary>
        private static void PastePlanWork(TaskCommand task, object[] args)
        {
            // The paste body runs only when Skip(3092) returns false.
            if (ProtectionRuntime.Strings.Skip(3092)) { }
            else {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(84936), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    // copyCutPasteModel carries EditType, which decides below whether the helper
                    // is cleared after a successful paste.
                    CopyCutPasteModel copyCutPasteModel = args[1] as CopyCutPasteModel;

                    // BPlan.Paste reports success as a bool; any exception it throws is handled by
                    // the catch below.
                    bool flag = BPlan.Paste(task, Key, copyCutPasteModel);
                    // The views are refreshed whatever the result and before the task completes,
                    // so any changes made before a failure still appear.
                    MainManager.ToDisplayCenter(Key);
                    MainManager.ToDisplayTree(Key);
                    if (flag)
                    {
                        // Only a successful paste of CUT data clears the helper. Copied selections
                        // stay recorded and can be pasted again.
                        if (copyCutPasteModel.EditType == CopyCutPasteType.CUT)
                        {
                            CopyCutPasteHelper.Clear();
                        }
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(84944), 0);
                    }
                    else
                    {
                        // With a false flag the helper state is left as it was, so a failed paste
                        // of cut data keeps that data recorded.
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(84952), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // If Paste throws, the view refresh above is skipped, because control jumps
                    // straight to this handler.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(84960), 0);
                }
            }
        }

        #endregion

        #region -Group-

        /// <summary>
        /// clipboard current group
        /// </summary>
        internal static void CopyGroup(DBKey key, List<long> aSelectUuids, ExportSelectModel exportOption)
        {
            // Same flow as CopyPlan, but the task is bound to CopyGroupWork.
            TrackingCopy(EDataType.GROUP);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(84968), CopyGroupWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aSelectUuids, exportOption });
            }
        }

        /// <summary>
        /// clipboard current group
        /// </summary>
        private static void CopyGroupWork(TaskCommand task, object[] args)
        {
            // The work runs only when Skip(3096) returns false.
            if (ProtectionRuntime.Strings.Skip(3096)) { }
            else {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(84984), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aSelectUuids = args[1] as List<long>;
                    ExportSelectModel exportOption = args[2] as ExportSelectModel;
                    // GroupExportClipboard takes the same arguments as the plan exporter, so only
                    // the exporter type changes between the copy workers.
                    GroupExportClipboard GroupExport = new GroupExportClipboard(task, Key, aSelectUuids, exportOption);
                    if (GroupExport.ExportToClipboard())
                    {
                        // The group selection is recorded as COPY only after the export succeeds.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.COPY, EDataType.GROUP, Key, aSelectUuids);
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(84992), 0);
                    }
                    else
                    {
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(85000), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // The exception is logged and the task completed with a null result.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(85008), 0);
                }
            }

        }

        /// <summary>
        /// cut current group
        /// </summary>
        internal static void CutGroup(DBKey key, List<long> aSelectUuids, ExportSelectModel exportOption)
        {
            // Same flow as CopyGroup, but with the cut tracking code and the CutGroupWork worker.
            TrackingCut(EDataType.GROUP);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(85016), CutGroupWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aSelectUuids, exportOption });
            }
        }

        /// <summary>
        /// cut current group
        /// </summary>
        private static void CutGroupWork(TaskCommand task, object[] args)
        {
            // Written as a negated test, but with the same effect as the other workers: the work
            // runs only when Skip(3100) returns false.
            if (!ProtectionRuntime.Strings.Skip(3100)) {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(85032), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aSelectUuids = args[1] as List<long>;
                    ExportSelectModel exportOption = args[2] as ExportSelectModel;
                    // The export is the same as in the group copy path; only the CUT marker below
                    // differs.
                    GroupExportClipboard GroupExport = new GroupExportClipboard(task, Key, aSelectUuids, exportOption);
                    if (GroupExport.ExportToClipboard())
                    {
                        // Recording CUT lets PasteGroupWork clear this selection once it has been
                        // pasted.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.CUT, EDataType.GROUP, Key, aSelectUuids);
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(85040), 0);
                    }
                    else
                    {
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(85048), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // The exception is logged and the task completed with null, as in every other
                    // worker.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(85056), 0);
                }
            }
        }

        /// <summary>
        /// Paste group
        /// </summary>
        internal static void PasteGroup(DBKey key, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            // aParentUuidList goes into the args array at index 1, between the key and the model,
            // and PasteGroupWork reads it from there.
            TrackingPaste(EDataType.GROUP);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(85064), PasteGroupWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aParentUuidList, copyCutPasteModel });
            }
        }

        /// <summary>
        /// Paste group
        /// </summary>
        private static void PasteGroupWork(TaskCommand task, object[] args)
        {
            // The paste body runs only when Skip(3104) returns false.
            if (!ProtectionRuntime.Strings.Skip(3104)) {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(85080), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aParentUuidList = args[1] as List<long>;
                    CopyCutPasteModel copyCutPasteModel = args[2] as CopyCutPasteModel;
                    // BGroup.Paste receives the parent list along with the model, unlike
                    // BPlan.Paste, which takes no parents.
                    bool flag = BGroup.Paste(task, Key, aParentUuidList, copyCutPasteModel);
                    // The refresh happens before the result is checked, so it also runs after a
                    // failed paste.
                    MainManager.ToDisplayCenter(Key);
                    MainManager.ToDisplayTree(Key);
                    if (flag)
                    {
                        // A successful paste of CUT data clears the helper. COPY data stays
                        // recorded for further pastes.
                        if (copyCutPasteModel.EditType == CopyCutPasteType.CUT)
                        {
                            CopyCutPasteHelper.Clear();
                        }
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(85088), 0);
                    }
                    else
                    {
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(85096), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // If Paste throws, the center and tree refresh above is skipped.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(85104), 0);
                }
            }
        }
        #endregion

        #region -Keyword-

        /// <summary>
        /// clipboard current keyword
        /// </summary>
        internal static void CopyKeyword(DBKey key, List<long> aSelectUuids, ExportSelectModel exportOption)
        {
            // Same flow as CopyPlan and CopyGroup, with the keyword data type and CopyKeywordWork
            // as the worker.
            TrackingCopy(EDataType.KEYWORD);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(85112), CopyKeywordWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aSelectUuids, exportOption });
            }
        }

        /// <summary>
        /// clipboard current keyword
        /// </summary>
        private static void CopyKeywordWork(TaskCommand task, object[] args)
        {
            // The work runs only when Skip(3108) returns false.
            if (ProtectionRuntime.Strings.Skip(3108)) { }
            else {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(85128), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aSelectUuids = args[1] as List<long>;
                    ExportSelectModel exportOption = args[2] as ExportSelectModel;

                    // KeywordExportClipboard follows the same constructor shape and
                    // ExportToClipboard contract as the plan and group exporters.
                    KeywordExportClipboard KeywordExport = new KeywordExportClipboard(task, Key, aSelectUuids, exportOption);
                    if (KeywordExport.ExportToClipboard())
                    {
                        // The keyword selection is recorded as COPY only after the export
                        // succeeds.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.COPY, EDataType.KEYWORD, Key, aSelectUuids);
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(85136), 0);
                    }
                    else
                    {
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(85144), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // The exception is logged and the task completed with null.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(85152), 0);
                }
            }

        }

        /// <summary>
        /// cut current keyword
        /// </summary>
        internal static void CutKeyword(DBKey key, List<long> aSelectUuids, ExportSelectModel exportOption)
        {
            // Same flow as CopyKeyword, but with the cut tracking code and CutKeywordWork.
            TrackingCut(EDataType.KEYWORD);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(85160), CutKeywordWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aSelectUuids, exportOption });
            }
        }

        /// <summary>
        /// cut current keyword
        /// </summary>
        private static void CutKeywordWork(TaskCommand task, object[] args)
        {
            // The work runs only when Skip(3112) returns false.
            if (ProtectionRuntime.Strings.Skip(3112)) {
            }
            else {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(85176), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aSelectUuids = args[1] as List<long>;
                    ExportSelectModel exportOption = args[2] as ExportSelectModel;

                    KeywordExportClipboard KeywordExport = new KeywordExportClipboard(task, Key, aSelectUuids, exportOption);
                    if (KeywordExport.ExportToClipboard())
                    {
                        // The CUT marker is what lets PasteKeywordWork clear this selection after
                        // a successful paste.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.CUT, EDataType.KEYWORD, Key, aSelectUuids);
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(85184), 0);
                    }
                    else
                    {
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(85192), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // The exception is logged and the task completed with null.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(85200), 0);
                }
            }
        }

        /// <summary>
        /// Paste keyword
        /// </summary>
        internal static void PasteKeyword(DBKey key, List<long> aParentUuidList, CopyCutPasteModel copyCutPasteModel)
        {
            // The parent uuid list travels at index 1 of the args array, as in PasteGroup.
            TrackingPaste(EDataType.KEYWORD);
            TaskCommand task = CommandManager.CreateCommand(key, ProtectionRuntime.Strings.Get(85208), PasteKeywordWork, ETaskType.EXCUTE_ONLY, true);
            if (task != null)
            {
                TaskProgressBar taskProgressBar = new TaskProgressBar(task, true, false, false);
                taskProgressBar.ShowDialog(new object[] { key, aParentUuidList, copyCutPasteModel });
            }
        }

        /// <summary>
        /// Paste keyword
        /// </summary>
        private static void PasteKeywordWork(TaskCommand task, object[] args)
        {
            // The paste body runs only when Skip(3116) returns false.
            if (ProtectionRuntime.Strings.Skip(3116)) {
            }
            else {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, ProtectionRuntime.Strings.Get(85224), 0);
                        return;
                    }

                    DBKey Key = args[0] as DBKey;
                    List<long> aParentUuidList = args[1] as List<long>;
                    CopyCutPasteModel copyCutPasteModel = args[2] as CopyCutPasteModel;
                    // BKeyword.Paste receives the target parents and the model, and reports
                    // success as a bool.
                    bool flag = BKeyword.Paste(task, Key, aParentUuidList, copyCutPasteModel);
                    // Both views are refreshed before the flag is examined, so they update whether
                    // the paste succeeded or not.
                    MainManager.ToDisplayCenter(Key);
                    MainManager.ToDisplayTree(Key);
                    if (flag)
                    {
                        // Only a successful paste of CUT data clears the helper. Copied keywords
                        // remain recorded.
                        if (copyCutPasteModel.EditType == CopyCutPasteType.CUT)
                        {
                            CopyCutPasteHelper.Clear();
                        }
                        task.Complate(true, null, ProtectionRuntime.Strings.Get(85232), 0);
                    }
                    else
                    {
                        task.Complate(false, null, ProtectionRuntime.Strings.Get(85240), 0);
                    }
                }
                catch (Exception ex)
                {
                    RuntimeLog.GetLogger().Print.Error(ex);
                    // An exception skips the view refresh, and the task is completed with null
                    // after logging.
                    task.Complate(null, null, ProtectionRuntime.Strings.Get(85248), 0);
                }
            }
        }
        #endregion
    }
}

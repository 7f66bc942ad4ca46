/*
 * Runs copy, cut and paste operations for four kinds of editor data (EDataType.广播, 组件, 基础需求列 and
 * IOS特定需求), each as a cancellable task shown in a modal TaskProgressBar. Every internal entry
 * method records a tracking event and asks CommandManager for a task command bound to its private
 * Work method. When a command is returned, it opens the dialog with three arguments, which the
 * Work method reads back by position. Copy and cut work clears the system clipboard through the UI
 * dispatcher and stores the selection in CopyCutPasteHelper, which is the state the paste side
 * reads. Paste work hands the model to a per-type Paste method, refreshes the center and tree
 * displays, and clears the helper after a successful paste of cut data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Tracking;
using JetBrains.Annotations;
using Privonex.Tracking;
namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {        
        #region 广播相关
        /// <summary>
        /// Entry point for cutting broadcast items. The tracking event is recorded before the
        /// command is created, so it is counted even when CreateCommand returns null and no dialog
        /// opens.
        /// </summary>
        internal static void CutBroadcast([NotNull] DBKey parentKey, List<long> aSelectUuids,
            [NotNull] ExportSelectModel model)
        {
            TrackingCut(EDataType.广播);
            // CreateCommand binds CutBroadcastWork as the body of a task of type ETaskType.复制数据,
            // with its title taken from ProtectionRuntime.Strings. A null result means no task
            // runs and the method simply returns.
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(86976),CutBroadcastWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                // The args passed here become args[0..2] in CutBroadcastWork, so their order
                // must match the casts there.
                tb.ShowDialog(parentKey, aSelectUuids, model);
            }
        }

        /// <summary>
        /// Body of the cut task, called with the objects given to ShowDialog. It reports its
        /// outcome only through command.Complate: true on success, null when cancelled, and the
        /// overload without a result value when an exception is caught.
        /// </summary>
        private static void CutBroadcastWork(TaskCommand command, object[] args)
        {
            // The whole body runs only when ProtectionRuntime.Strings.Skip returns false.
            // Otherwise the method returns without calling Complate at all.
            if (!ProtectionRuntime.Strings.Skip(3280))
            {
                try
                {
                    // Cancellation is checked only here, before any argument is read or any data
                    // is stored.
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(86992));
                        return;
                    }

                    // The as casts yield null instead of throwing when an entry has another type,
                    // so these values depend on CutBroadcast passing them in the same positional
                    // order.
                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    // InvokeHelper runs ClearSystemClipboard through Application.Current at
                    // DispatcherPriority.Normal, which puts the clipboard access on the UI
                    // dispatcher whichever thread executes this task.
                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    // The cut is only recorded here: parent key and selected uuids go into
                    // CopyCutPasteHelper tagged as Cut. PasteBroadcastWork clears the helper once
                    // a paste of cut data succeeds.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.广播, parentKey, aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87000));
                }
                catch (Exception e)
                {
                    // The exception is logged first, and then the command is completed without a
                    // result value, so a failure still ends the task.
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87008));
                }
            }
        }

        /// <summary>
        /// Entry point for pasting into the parent identified by parentKey. aParentUuidList and the
        /// CopyCutPasteModel become args[1] and args[2] of PasteBroadcastWork, matching the casts
        /// there.
        /// </summary>
        internal static void PasteBroadcast([NotNull] DBKey parentKey, [NotNull] List<long> aParentUuidList,
            [NotNull] CopyCutPasteModel model)
        {
            TrackingPaste(EDataType.广播);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87016),PasteBroadcastWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aParentUuidList, model);
            }
        }

        /// <summary>
        /// Body of the paste task, with three outcomes: true when BSeniorBooking.Paste returns
        /// true, false when it returns false, and the Complate call without a result when anything
        /// throws.
        /// </summary>
        private static void PasteBroadcastWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3284))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87032));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aParentUuidList = args[1] as List<long>;
                    var model = args[2] as CopyCutPasteModel;

                    // The running command is handed to BSeniorBooking.Paste together with the
                    // target parent, the uuid list and the model.
                    bool res = BSeniorBooking.Paste(command, parentKey, aParentUuidList, model);

                    // Both displays for parentKey are refreshed before the result is checked, so
                    // the views are redrawn after a failed paste as well as a successful one.
                    MainManager.ToDisplayCenter(parentKey);
                    MainManager.ToDisplayTree(parentKey);
                    if (res)
                    {
                        // A cut is consumed by its first successful paste: the helper is cleared
                        // only when EditType is Cut. For example, after copy then paste, the
                        // helper still holds the copied selection, while after cut then paste it
                        // is empty.
                        if (model.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }

                        command.Complate(true, language: ProtectionRuntime.Strings.Get(87040));
                    }
                    else
                    {
                        // A false result completes the task with false and leaves the helper's
                        // data as it was, even for a cut.
                        command.Complate(false, language: ProtectionRuntime.Strings.Get(87048));
                    }
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87056));
                }
            }
        }
        #endregion
        #region 组件相关


        /// <summary>
        /// Same flow as the broadcast entries, tracked with TrackingCopy and bound to
        /// CopyComponentWork. When the command is null, the dialog is skipped after tracking has
        /// already happened.
        /// </summary>
        internal static void CopyComponent([NotNull] DBKey parentKey, List<long> aSelectUuids,
            [NotNull] ExportSelectModel model)
        {
            TrackingCopy(EDataType.组件);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87064),CopyComponentWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aSelectUuids, model);
            }
        }

        /// <summary>
        /// Copy work for components. It matches the cut work except that the selection is stored
        /// with CopyCutPasteType.Copy, which PasteComponentWork later checks to decide whether to
        /// clear the helper.
        /// </summary>
        private static void CopyComponentWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3288))
            {
                try
                {
                    // On cancel, the task completes with null and returns before the clipboard or
                    // the helper is touched.
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87080));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    // The system clipboard is cleared for copies as well, not only for cuts.
                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.组件, parentKey, aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87088));
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87096));
                }
            }
        }

        /// <summary>
        /// Cut entry for components. Only the tracking call, the title string and the bound work
        /// method differ from CopyComponent.
        /// </summary>
        internal static void CutComponent([NotNull] DBKey parentKey, List<long> aSelectUuids,
            [NotNull] ExportSelectModel model)
        {
            TrackingCut(EDataType.组件);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87104), CutComponentWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aSelectUuids, model);
            }
        }

        /// <summary>
        /// Cut counterpart of CopyComponentWork, with the same cancel check, argument casts and
        /// error handling.
        /// </summary>
        private static void CutComponentWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3292))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87120));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    // Tagging the selection as Cut is what makes PasteComponentWork clear the
                    // helper after the first successful paste.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.组件, parentKey, aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87128));
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87136));
                }
            }
        }

        /// <summary>
        /// Paste entry for components. Its arguments follow the same order as PasteBroadcast, and
        /// PasteComponentWork casts them back by position.
        /// </summary>
        internal static void PasteComponent([NotNull] DBKey parentKey, [NotNull] List<long> aParentUuidList,
            [NotNull] CopyCutPasteModel model)
        {
            TrackingPaste(EDataType.组件);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87144),PasteComponentWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aParentUuidList, model);
            }
        }

        /// <summary>
        /// Component paste work. It follows PasteBroadcastWork step by step but hands the paste to
        /// BSeniorDetail.Paste.
        /// </summary>
        private static void PasteComponentWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3296))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87160));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aParentUuidList = args[1] as List<long>;
                    var model = args[2] as CopyCutPasteModel;

                    // The bool returned by BSeniorDetail.Paste selects which of the two Complate
                    // calls below is made.
                    bool res = BSeniorDetail.Paste(command, parentKey, aParentUuidList, model);

                    MainManager.ToDisplayCenter(parentKey);
                    MainManager.ToDisplayTree(parentKey);
                    if (res)
                    {
                        if (model.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }

                        command.Complate(true, language: ProtectionRuntime.Strings.Get(87168));
                    }
                    else
                    {
                        command.Complate(false, language: ProtectionRuntime.Strings.Get(87176));
                    }
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    // An exception from Paste or from the display refresh lands here, and in that
                    // case the helper is not cleared, even for cut data.
                    command.Complate(language: ProtectionRuntime.Strings.Get(87184));
                }
            }
        }
        #endregion
        #region 基础需求列

        /// <summary>
        /// Copy entry for EDataType.基础需求列 data. Unlike the paste entries' uuid list, aSelectUuids
        /// carries no NotNull annotation and is passed on unchecked.
        /// </summary>
        internal static void CopyBaseRequest([NotNull] DBKey parentKey, List<long> aSelectUuids, [NotNull] ExportSelectModel model)
        {
            TrackingCopy(EDataType.基础需求列);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87192),CopyBaseRequestWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aSelectUuids, model);
            }
        }

        /// <summary>
        /// Copy work for 基础需求列. The steps are the same as CopyComponentWork, with a different
        /// EDataType tag stored alongside the selection.
        /// </summary>
        private static void CopyBaseRequestWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3300))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87208));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    // The EDataType.基础需求列 tag is stored with the parent key and uuids, together
                    // with the Copy edit type.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.基础需求列, parentKey, aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87216));
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87224));
                }
            }
        }

        /// <summary>
        /// Cut entry for 基础需求列. It is tracked with TrackingCut and runs CutBaseRequestWork inside
        /// the progress dialog.
        /// </summary>
        internal static void CutBaseRequest([NotNull] DBKey parentKey, List<long> aSelectUuids, [NotNull] ExportSelectModel model)
        {
            TrackingCut(EDataType.基础需求列);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87232),CutBaseRequestWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aSelectUuids,model);
            }
        }

        /// <summary>
        /// Cut work for 基础需求列. It clears the system clipboard and then stores the selection tagged
        /// Cut, completing with true unless cancelled or thrown.
        /// </summary>
        private static void CutBaseRequestWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3304))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87248));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.基础需求列,parentKey, aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87256));
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87264));
                }
            }
        }

        /// <summary>
        /// Paste entry for 基础需求列 data. It forwards the target key, the parent uuid list and the
        /// model to PasteBaseRequestWork in that order.
        /// </summary>
        internal static void PasteBaseRequest([NotNull] DBKey parentKey, [NotNull] List<long> aParentUuidList,
            [NotNull] CopyCutPasteModel model)
        {
            TrackingPaste(EDataType.基础需求列);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87272),PasteBaseRequestWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aParentUuidList, model);
            }
        }

        /// <summary>
        /// Paste work for 基础需求列. It delegates to BSeniorIos.Paste, and the remaining steps match
        /// the other paste work methods.
        /// </summary>
        private static void PasteBaseRequestWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3308))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87288));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aParentUuidList = args[1] as List<long>;
                    var model = args[2] as CopyCutPasteModel;

                    // The result of BSeniorIos.Paste decides between the success and failure
                    // completions below. The helper is cleared only when a cut is pasted
                    // successfully.
                    bool res = BSeniorIos.Paste(command, parentKey, aParentUuidList, model);

                    // As in the other paste work, both displays are refreshed before the result is
                    // inspected.
                    MainManager.ToDisplayCenter(parentKey);
                    MainManager.ToDisplayTree(parentKey);
                    if (res)
                    {
                        if (model.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }

                        command.Complate(true, language: ProtectionRuntime.Strings.Get(87296));
                    }
                    else
                    {
                        command.Complate(false, language: ProtectionRuntime.Strings.Get(87304));
                    }
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87312));
                }
            }
        }
        #endregion
        #region IOS需求列处理

        /// <summary>
        /// Copy entry for EDataType.IOS特定需求 selections. It is tracked with TrackingCopy and runs
        /// CopyIosRequestWork inside the progress dialog.
        /// </summary>
        internal static void CopyIosRequest([NotNull] DBKey parentKey, List<long> aSelectUuids, [NotNull] ExportSelectModel model)
        {
            TrackingCopy(EDataType.IOS特定需求);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87320),CopyIosRequestWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aSelectUuids,model);
            }
        }

        /// <summary>
        /// Copy work for IOS特定需求. It clears the system clipboard and then stores the selection in
        /// CopyCutPasteHelper tagged Copy.
        /// </summary>
        private static void CopyIosRequestWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3312))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87336));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.IOS特定需求, parentKey, aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87344));
                }
                catch (Exception e)
                {
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87352));
                }
            }
        }

        /// <summary>
        /// Cut entry for IOS特定需求. It differs from CopyIosRequest only in the tracking call, the
        /// title string and the bound work method.
        /// </summary>
        internal static void CutIosRequest([NotNull] DBKey parentKey, List<long> aSelectUuids, [NotNull] ExportSelectModel model)
        {
            TrackingCut(EDataType.IOS特定需求);
            var command = CommandManager.CreateCommand(parentKey, ProtectionRuntime.Strings.Get(87360), CutIosRequestWork, ETaskType.复制数据, true);
            if (command != null)
            {
                TaskProgressBar tb = new TaskProgressBar(command);
                tb.ShowDialog(parentKey, aSelectUuids,model);
            }
        }

        /// <summary>
        /// Cut work for IOS特定需求. It stores the selection tagged Cut after clearing the system
        /// clipboard on the UI dispatcher.
        /// </summary>
        private static void CutIosRequestWork(TaskCommand command, object[] args)
        {
            if (!ProtectionRuntime.Strings.Skip(3316))
            {
                try
                {
                    if (command.IsCancel)
                    {
                        command.Complate(null, language: ProtectionRuntime.Strings.Get(87376));
                        return;
                    }

                    var parentKey = args[0] as DBKey;
                    var aSelectUuids = args[1] as List<long>;
                    var model = args[2] as ExportSelectModel;

                    InvokeHelper.Invoke(System.Windows.Application.Current,ClearSystemClipboard, DispatcherPriority.Normal);
                    // Only the selection's parent key and uuids are stored here; the
                    // ExportSelectModel read from args[2] is not passed to SetData.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.IOS特定需求, parentKey,  aSelectUuids);

                    command.Complate(true, language: ProtectionRuntime.Strings.Get(87384));
                }
                catch (Exception e)
                {
                    // As in every work method in this class, a thrown exception is logged through
                    // Log4NetHelper before the task is completed without a result value.
                    Log4NetHelper.GetLogger().Print.Error(e);
                    command.Complate(language: ProtectionRuntime.Strings.Get(87392));
                }
            }
        }
        #endregion
    }
}

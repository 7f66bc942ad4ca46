/*
 * Copy, cut and paste for the Idea, Android and iOS data types, plus copy for Web, each run as a
 * task under a modal progress dialog. Every entry method first calls its Tracking method, then
 * gets a command from CommandManager.CreateCommand whose lambda does the work, and opens a
 * TaskProgressBar only when a command is returned. ShowDialog receives the key, the id list and
 * the model, and the lambda reads these back from arg at positions 0, 1 and 2. Copy and cut
 * register the selection in CopyCutPasteHelper, tagged with the operation and data type. Paste
 * hands the parent ids and paste model to the matching EditorDB object, redraws the center view
 * and tree, and clears the helper only after a successful paste whose model is marked Cut. Each
 * task ends through Complate with true for success, false for a reported failure, and null for
 * cancellation or an exception.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using EditorDB = Editor.BLL.EditorDB;
using Editor.Domain.Common.Export;
using Editor.BLL.ImportExport.Export;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls.CustomProgressBar;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        #region Idea

        /// <summary>
        /// 复制主题 - 软件灵感
        /// </summary>
        internal static void CopyIdea(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // This runs before the command is created, so the tracking call happens even if
            // CreateCommand returns null or the task is later cancelled.
            TrackingCopy(EDataType.Idea);

            // The lambda is the task body. It gets its inputs through arg rather than capturing
            // key, aSelectUuids and aModel, so it must read them by position: 0 is the DBKey, 1 is
            // the selected ids and 2 is the export model.
            var command = CommandManager.CreateCommand(key, "复制主题 - 软件灵感", (aTaskCommand, arg) =>
            {
                #region 复制主题 - 软件灵感

                // Any exception in the body is logged and turned into a null completion, so the
                // task is still completed when the work throws.
                try
                {
                    // Within this lambda, cancellation is checked only here, before any work
                    // starts; after this point, noticing a cancel is left to the callees that
                    // receive aTaskCommand.
                    if (aTaskCommand.IsCancel)
                    {
                        // A null first argument marks the outcome as neither success nor failure,
                        // the same value the catch block uses.
                        aTaskCommand.Complate(null, null, "复制取消");
                        return;
                    }

                    // The as casts give null instead of throwing when an argument has another
                    // type, so a mismatch is passed on as null rather than failing at this line.
                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;
                    ExportSelectModel model = arg[2] as ExportSelectModel;

                    // The task is passed to the exporter together with the selection and the
                    // model.
                    IdeaExportClipboard clipboard = new IdeaExportClipboard(aTaskCommand, dbKey, selectUuids, model);
                    // The bool returned here decides whether the selection is registered with the
                    // helper below.
                    bool result = clipboard.ExportToClipboard();
                    if (result)
                    {
                        // Registration happens only after a successful export, so a failed export
                        // leaves whatever the helper held before untouched by this code.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Idea, dbKey, selectUuids);
                        aTaskCommand.Complate(true, null, "复制 成功");
                    }
                    else
                    {
                        // A false completion reports a handled failure, which is kept distinct
                        // from the null used for cancellation and exceptions.
                        aTaskCommand.Complate(false, null, "复制 失败");
                    }
                }
                catch (Exception e)
                {
                    // The full exception goes to the log, while the task receives only the short
                    // error message.
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "复制 错误");
                }

                #endregion
            }, ETaskType.None, true);
            // CreateCommand may return null; in that case no dialog is created and this method
            // does nothing further.
            if (command != null)
            {
                // The second constructor argument is true in every method here, and the dialog is
                // built only when a command exists.
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                // These three values match the order in which the lambda reads arg; reordering
                // either side makes the casts yield null.
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 剪切主题 - 软件灵感
        /// </summary>
        internal static void CutIdea(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // Cut follows the same steps as CopyIdea; the only difference is the Cut tag stored
            // with the selection, and nothing is removed from the source at this point.
            TrackingCut(EDataType.Idea);

            var command = CommandManager.CreateCommand(key, "剪切主题 - 软件灵感", (aTaskCommand, arg) =>
            {
                #region 剪切主题 - 软件灵感

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "剪切取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;
                    ExportSelectModel model = arg[2] as ExportSelectModel;

                    IdeaExportClipboard clipboard = new IdeaExportClipboard(aTaskCommand, dbKey, selectUuids, model);
                    bool result = clipboard.ExportToClipboard();
                    if (result)
                    {
                        // The selection is only tagged as Cut here. PasteIdea clears the helper
                        // after a successful paste whose model has EditType Cut.
                        CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Idea, dbKey, selectUuids);
                        aTaskCommand.Complate(true, null, "剪切 成功");
                    }
                    else
                    {
                        aTaskCommand.Complate(false, null, "剪切 失败");
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "剪切 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 粘贴主题 - 软件灵感
        /// </summary>
        internal static void PasteIdea(DBKey key, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            // Paste tracking is also recorded up front, whether or not the paste later succeeds.
            TrackingPaste(EDataType.Idea);

            // As with copy and cut, the command is created with ETaskType.None and true, and the
            // body hands the task on to the business layer.
            var command = CommandManager.CreateCommand(key, "粘贴主题 - 软件灵感", (aTaskCommand, arg) =>
            {
                #region 粘贴主题 - 软件灵感

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "粘贴取消");
                        return;
                    }

                    // Here arg[1] holds the parent ids under which the items are pasted, and
                    // arg[2] is a CopyCutPasteModel rather than an export model.
                    DBKey dbKey = arg[0] as DBKey;
                    List<long> parentUuidList = arg[1] as List<long>;
                    CopyCutPasteModel aPasteModel = arg[2] as CopyCutPasteModel;

                    // The business layer performs the paste and reports the outcome as a bool; it
                    // also receives the task.
                    bool result = EditorDB.BIdea.Paste(aTaskCommand, dbKey, parentUuidList, aPasteModel);

                    //更新中间和树
                    MainManager.ToDisplayCenter(dbKey);
                    // Both views are refreshed before the result is checked, so they redraw after
                    // a failed paste as well. Cancellation and exceptions skip these calls.
                    MainManager.ToDisplayTree(dbKey);

                    //剪切完成之后需要清除
                    if (result)
                    {
                        // For Cut, the registration is dropped after one successful paste; a Copy
                        // registration is left in place by this code.
                        if (aPasteModel.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }

                        aTaskCommand.Complate(true, null, "粘贴 成功");
                    }
                    else
                    {
                        aTaskCommand.Complate(false, null, "粘贴 失败");
                    }
                }
                catch (Exception e)
                {
                    // A thrown paste ends as null, just like a cancelled one, so the two differ
                    // only in their message.
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "粘贴 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                // This uses the same positional order as the copy methods: the key, then the
                // parent ids, then the paste model.
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aParentUuidList, aModel);
            }
        }

        #endregion

        #region Android

        /// <summary>
        /// 复制主题 - 安卓程序
        /// </summary>
        internal static void CopyAndroid(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // Android copy follows the Idea flow but has no clipboard export step, so registration
            // does not depend on an export result.
            TrackingCopy(EDataType.Android);

            var command = CommandManager.CreateCommand(key, "复制主题 - 安卓程序", (aTaskCommand, arg) =>
            {
                #region 复制主题 - 安卓程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "复制取消");
                        return;
                    }

                    // Only arg[0] and arg[1] are read; the ExportSelectModel given to ShowDialog
                    // is not used by this body.
                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;

                    InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                    {
                    });

                    // With no export step, the selection is registered and success is reported
                    // whenever nothing before this point throws.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Android, dbKey, selectUuids);
                    aTaskCommand.Complate(true, null, "复制 成功");
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "复制 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 剪切主题 - 安卓程序
        /// </summary>
        internal static void CutAndroid(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // This is the same as CopyAndroid except for the Cut tag; the source items are not
            // touched here.
            TrackingCut(EDataType.Android);

            var command = CommandManager.CreateCommand(key, "剪切主题 - 安卓程序", (aTaskCommand, arg) =>
            {
                #region 剪切主题 - 安卓程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "剪切取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;

                    InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                    {
                    });

                    // The Cut tag lets a later paste whose model says Cut clear the helper after
                    // it succeeds.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Android, dbKey, selectUuids);
                    aTaskCommand.Complate(true, null, "剪切 成功");
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "剪切 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 粘贴主题 - 安卓程序
        /// </summary>
        internal static void PasteAndroid(DBKey key, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            // This mirrors PasteIdea but routes the work to EditorDB.BAndroid.
            TrackingPaste(EDataType.Android);

            var command = CommandManager.CreateCommand(key, "粘贴主题 - 安卓程序", (aTaskCommand, arg) =>
            {
                #region 粘贴主题 - 安卓程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "粘贴取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> parentUuidList = arg[1] as List<long>;
                    CopyCutPasteModel aPasteModel = arg[2] as CopyCutPasteModel;

                    // The bool result drives the success or failure completion and the clearing of
                    // a cut registration, exactly as in PasteIdea.
                    bool result = EditorDB.BAndroid.Paste(aTaskCommand, dbKey, parentUuidList, aPasteModel);

                    //更新中间和树
                    MainManager.ToDisplayCenter(dbKey);
                    // The refresh runs after any paste that returns, whether it succeeded or
                    // failed.
                    MainManager.ToDisplayTree(dbKey);

                    //剪切完成之后需要清除
                    if (result)
                    {
                        if (aPasteModel.EditType == CopyCutPasteType.Cut)
                        {
                            CopyCutPasteHelper.Clear();
                        }

                        aTaskCommand.Complate(true, null, "粘贴 成功");
                    }
                    else
                    {
                        aTaskCommand.Complate(false, null, "粘贴 失败");
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "粘贴 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aParentUuidList, aModel);
            }
        }

        #endregion

        #region IOS

        /// <summary>
        /// 复制主题 - IOS程序
        /// </summary>
        internal static void CopyIos(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // iOS copy matches CopyAndroid; only the data type tag and the task title differ.
            TrackingCopy(EDataType.Ios);

            var command = CommandManager.CreateCommand(key, "复制主题 - IOS程序", (aTaskCommand, arg) =>
            {
                #region 复制主题 - IOS程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "复制取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;

                    InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                    {
                    });

                    // The selection is stored under the Ios type, so it records which kind of
                    // items it holds.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Ios, dbKey, selectUuids);
                    aTaskCommand.Complate(true, null, "复制 成功");
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "复制 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 剪切主题 - IOS程序
        /// </summary>
        internal static void CutIos(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // iOS cut matches CutAndroid, using the Ios data type.
            TrackingCut(EDataType.Ios);

            var command = CommandManager.CreateCommand(key, "剪切主题 - IOS程序", (aTaskCommand, arg) =>
            {
                #region 剪切主题 - IOS程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "剪切取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;

                    InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                    {
                    });

                    CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Ios, dbKey, selectUuids);
                    aTaskCommand.Complate(true, null, "剪切 成功");
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "剪切 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 粘贴主题 - IOS程序
        /// </summary>
        internal static void PasteIos(DBKey key, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            // This mirrors PasteIdea, delegating the work to EditorDB.BIos.
            TrackingPaste(EDataType.Ios);

            var command = CommandManager.CreateCommand(key, "粘贴主题 - IOS程序", (aTaskCommand, arg) =>
            {
                #region 粘贴主题 - IOS程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "粘贴取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> parentUuidList = arg[1] as List<long>;
                    CopyCutPasteModel aPasteModel = arg[2] as CopyCutPasteModel;

                    // The paste model, parent ids and task go to the iOS business object; its bool
                    // result decides the completion below.
                    bool result = EditorDB.BIos.Paste(aTaskCommand, dbKey, parentUuidList, aPasteModel);

                    //更新中间和树
                    MainManager.ToDisplayCenter(dbKey);
                    MainManager.ToDisplayTree(dbKey);

                    //剪切完成之后需要清除
                    if (result)
                    {
                        if (aPasteModel.EditType == CopyCutPasteType.Cut)
                        {
                            // The helper is cleared only after a successful paste whose model says
                            // Cut, as in the other paste methods.
                            CopyCutPasteHelper.Clear();
                        }

                        aTaskCommand.Complate(true, null, "粘贴 成功");
                    }
                    else
                    {
                        aTaskCommand.Complate(false, null, "粘贴 失败");
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "粘贴 错误");
                }

                #endregion
            }, ETaskType.None, true);
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aParentUuidList, aModel);
            }
        }

        #endregion

        #region Web

        /// <summary>
        /// 复制主题 - Web程序
        /// </summary>
        internal static void CopyWeb(DBKey key, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // Web copy matches CopyAndroid, using the Web data type.
            TrackingCopy(EDataType.Web);

            var command = CommandManager.CreateCommand(key, "复制主题 - Web程序", (aTaskCommand, arg) =>
            {
                #region 复制主题 - Web程序

                try
                {
                    if (aTaskCommand.IsCancel)
                    {
                        aTaskCommand.Complate(null, null, "复制取消");
                        return;
                    }

                    DBKey dbKey = arg[0] as DBKey;
                    List<long> selectUuids = arg[1] as List<long>;

                    InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                    {
                    });

                    // The selection is registered with the Web type and the Copy tag, so a paste
                    // of it leaves the helper as it is.
                    CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Web, dbKey, selectUuids);
                    aTaskCommand.Complate(true, null, "复制 成功");
                }
                catch (Exception e)
                {
                    LogHelper.Log.Print.Error(e);
                    aTaskCommand.Complate(null, null, "复制 错误");
                }

                #endregion
            }, ETaskType.None, true);
            // As in every method here, a null command means no progress dialog is shown.
            if (command != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(command, true);
                progressBar.ShowDialog(key, aSelectUuids, aModel);
            }
        }

        #endregion
    }
}

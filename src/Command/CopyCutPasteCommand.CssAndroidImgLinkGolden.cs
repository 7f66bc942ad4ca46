/*
 * Runs copy, cut and paste for ReleaseUnit, AndroidUnit, ImgLinkUnit and GoldenUnit data as tasks
 * shown in a progress dialog. Each method logs a tracking event for its data type, builds a
 * command with CommandManager, and shows a TaskProgressBar only when a command was created; the
 * three values given to ShowDialog come back to the worker as args. Copy and cut workers store the
 * selected ids in the shared CopyCutPasteHelper state, tagged COPY or CUT with the unit type.
 * Paste workers hand their model to the matching BSenior Paste, refresh the center and tree views,
 * and clear the helper after a successful cut paste. The result is true on success, false when a
 * paste reports failure, and null on cancel or exception.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        /// <summary>
        /// 通用粘贴
        /// </summary>
        internal static void CommonPasteClick(DBKey aKey, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            // The tracking call runs before the command exists, so the paste is tracked even when
            // CreateCommand returns null and no dialog ever appears.
            TrackingPaste(Domain.CommEnum.EDataType.ReleaseUnit);
            var task = CommandManager.CreateCommand(aKey, "release粘贴",
              (comTask, args) =>
              {
                  try
                  {
                      // Cancellation is tested once, before any data is read; once Paste is
                      // running, reacting to a cancel depends on the comTask it is given.
                      if (comTask.IsCancel)
                      {
                          // A cancelled task completes with null, the same result value used for
                          // an exception, so only the message tells the two apart.
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      // These casts expect args to hold the three values handed to ShowDialog below,
                      // in the same order: DBKey, id list, then the model. Reordering either side
                      // turns these into nulls rather than errors.
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      var copy = args[2] as CopyCutPasteModel;
                      // succ chooses between a true and a false completion; if Paste throws
                      // instead, the view refresh below is skipped and the catch completes the
                      // task with null.
                      var succ = BSeniorCss.Paste(comTask, db, parentUuid, copy);

                      // Both views are refreshed before succ is checked, so they reload after a
                      // failed paste as well as after a successful one.
                      MainManager.ToDisplayCenter(db);
                      MainManager.ToDisplayTree(db);
                      if (succ)
                      {
                          // The helper is cleared only after a successful paste whose model says
                          // CUT, so a failed or throwing paste leaves the cut selection stored for
                          // another try, and a copied selection is never cleared here.
                          if (copy.EditType == CopyCutPasteType.CUT)
                          {//剪切 清除剪切状态
                              CopyCutPasteHelper.Clear();
                          }
                          comTask.Complate(true, null, "粘贴完成");
                      }
                      else
                      {
                          // false stays distinct from null, so a paste that reports failure can be
                          // told apart from a cancel or an exception by the result value alone.
                          comTask.Complate(false, null, "粘贴中止");
                      }
                  }
                  catch (Exception ex)
                  {
                      // Exceptions are logged and turned into a null completion, so a failure ends
                      // the task instead of escaping the worker.
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "任务执行异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            // CreateCommand can return null, and then no dialog is shown. These arguments are what
            // the worker reads back from args.
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aParentUuidList, aModel);
            }
        }

        /// <summary>
        /// Android通用粘贴
        /// </summary>
        internal static void AndroidPasteClick(DBKey aKey, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            // Same flow as CommonPasteClick, tracked as AndroidUnit and delegated to
            // BSeniorAndroid.Paste.
            TrackingPaste(Domain.CommEnum.EDataType.AndroidUnit);
            var task = CommandManager.CreateCommand(aKey, "Android粘贴",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      // If args[2] is not a CopyCutPasteModel, copy is null and Paste receives
                      // null; should Paste still report success, reading EditType throws and the
                      // catch completes the task with null.
                      var copy = args[2] as CopyCutPasteModel;
                      var succ = BSeniorAndroid.Paste(comTask, db, parentUuid, copy);

                      MainManager.ToDisplayCenter(db);
                      MainManager.ToDisplayTree(db);
                      if (succ)
                      {
                          // As in CommonPasteClick, only a successful cut paste clears the stored
                          // selection.
                          if (copy.EditType == CopyCutPasteType.CUT)
                          {//剪切 清除剪切状态
                              CopyCutPasteHelper.Clear();
                          }
                          comTask.Complate(true, null, "粘贴完成");
                      }
                      else
                      {
                          comTask.Complate(false, null, "粘贴中止");
                      }
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "任务执行异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aParentUuidList, aModel);
            }
        }

        /// <summary>
        /// Android通用复制
        /// </summary>
        internal static void AndroidCopyClick(DBKey aKey, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // The copy worker calls no BSenior method; it only records the selection in
            // CopyCutPasteHelper for a later paste to act on.
            TrackingCopy(Domain.CommEnum.EDataType.AndroidUnit);
            var task = CommandManager.CreateCommand(aKey, "Android复制",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      // Despite its name, parentUuid here holds the selected ids from
                      // aSelectUuids, and they are what SetData stores.
                      var parentUuid = args[1] as List<long>;
                      var exportType = args[2] as ExportSelectModel;

                      InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                      {
                      }, DispatcherPriority.Normal);
                      // The selection is stored as COPY with the AndroidUnit type and its DBKey,
                      // and success is reported as soon as SetData returns.
                      CopyCutPasteHelper.SetData(CopyCutPasteType.COPY, Domain.CommEnum.EDataType.AndroidUnit, db, parentUuid);
                      comTask.Complate(true, null, "复制完成");
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      // Copy and cut failures complete with null like paste failures, but with a
                      // different message from the one the paste workers use.
                      comTask.Complate(null, null, "导出异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aSelectUuids, aModel);
            }
        }
        /// <summary>
        /// Android通用剪切
        /// </summary>
        internal static void AndroidCutClick(DBKey aKey, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // Identical to AndroidCopyClick except that the selection is stored as CUT; the paste
            // workers clear the helper only after a successful paste whose model has EditType CUT.
            TrackingCut(Domain.CommEnum.EDataType.AndroidUnit);
            var task = CommandManager.CreateCommand(aKey, "Android剪切",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          // The cancel test comes before SetData, so a cancelled cut leaves the
                          // previously stored selection unchanged.
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      // As in the copy worker, this list is the selected ids passed in as
                      // aSelectUuids.
                      var parentUuid = args[1] as List<long>;
                      var exportType = args[2] as ExportSelectModel;
                      InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                      {
                      }, DispatcherPriority.Normal);
                      CopyCutPasteHelper.SetData(CopyCutPasteType.CUT, Domain.CommEnum.EDataType.AndroidUnit, db, parentUuid);
                      comTask.Complate(true, null, "剪切完成");
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "导出异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// 通用粘贴
        /// </summary>
        internal static void ImgLinkPasteClick(DBKey aKey, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            // Same paste flow as CommonPasteClick, tracked as ImgLinkUnit and delegated to
            // BSeniorImgLink.Paste; only the lambda's indentation differs.
            TrackingPaste(Domain.CommEnum.EDataType.ImgLinkUnit);
            var task = CommandManager.CreateCommand(aKey, "图文链接粘贴",
        (comTask, args) =>
        {
            try
            {
                if (comTask.IsCancel)
                {
                    comTask.Complate(null, null, "任务被手动取消");
                    return;
                }
                var db = args[0] as DBKey;
                var parentUuid = args[1] as List<long>;
                var copy = args[2] as CopyCutPasteModel;
                var succ = BSeniorImgLink.Paste(comTask, db, parentUuid, copy);

                // The views refresh before succ is read, matching the other paste workers.
                MainManager.ToDisplayCenter(db);
                MainManager.ToDisplayTree(db);
                if (succ)
                {
                    if (copy.EditType == CopyCutPasteType.CUT)
                    {//剪切 清除剪切状态
                        CopyCutPasteHelper.Clear();
                    }
                    comTask.Complate(true, null, "粘贴完成");
                }
                else
                {
                    comTask.Complate(false, null, "粘贴中止");
                }
            }
            catch (Exception ex)
            {
                Ioc.Default.Print.Error(ex);
                comTask.Complate(null, null, "任务执行异常");
            }
        }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aParentUuidList, aModel);
            }
        }

        /// <summary>
        /// 通用复制
        /// </summary>
        internal static void ImgLinkCopyClick(DBKey aKey, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // Copy flow for ImgLinkUnit; like the Android copy it ends at SetData and completes
            // with true unless cancelled or an exception is thrown.
            TrackingCopy(Domain.CommEnum.EDataType.ImgLinkUnit);
            var task = CommandManager.CreateCommand(aKey, "图文链接复制",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      var exportType = args[2] as ExportSelectModel;

                      InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                      {
                      }, DispatcherPriority.Normal);
                      // The stored type is ImgLinkUnit, which keeps this selection apart from
                      // Android or golden selections recorded through the same helper.
                      CopyCutPasteHelper.SetData(CopyCutPasteType.COPY, Domain.CommEnum.EDataType.ImgLinkUnit, db, parentUuid);
                      comTask.Complate(true, null, "复制完成");
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "导出异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aSelectUuids, aModel);
            }
        }
        /// <summary>
        /// 通用剪切
        /// </summary>
        internal static void ImgLinkCutClick(DBKey aKey, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            // Cut flow for ImgLinkUnit, matching AndroidCutClick except for the data type passed
            // to TrackingCut and SetData.
            TrackingCut(Domain.CommEnum.EDataType.ImgLinkUnit);
            var task = CommandManager.CreateCommand(aKey, "图文链接剪切",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      var exportType = args[2] as ExportSelectModel;
                      InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                      {
                      }, DispatcherPriority.Normal);
                      // Stored as CUT, so a later successful paste whose model says CUT clears it
                      // from the helper.
                      CopyCutPasteHelper.SetData(CopyCutPasteType.CUT, Domain.CommEnum.EDataType.ImgLinkUnit, db, parentUuid);
                      comTask.Complate(true, null, "剪切完成");
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "导出异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// Copy for GoldenUnit, following the same steps as the Android and image-link copies.
        /// </summary>
        internal static void GoldenCopyClick(DBKey aKey, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            TrackingCopy(Domain.CommEnum.EDataType.GoldenUnit);
            var task = CommandManager.CreateCommand(aKey, "黄金眼复制",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      var exportType = args[2] as ExportSelectModel;

                      InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                      {
                      }, DispatcherPriority.Normal);
                      // The selected ids are stored under GoldenUnit with the COPY kind; nothing
                      // is pasted until a paste command runs.
                      CopyCutPasteHelper.SetData(CopyCutPasteType.COPY, Domain.CommEnum.EDataType.GoldenUnit, db, parentUuid);
                      comTask.Complate(true, null, "复制完成");
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "导出异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// Cut for GoldenUnit; it differs from GoldenCopyClick only in the CUT kind and the
        /// tracking call.
        /// </summary>
        internal static void GoldenCutClick(DBKey aKey, List<long> aSelectUuids, ExportSelectModel aModel)
        {
            TrackingCut(Domain.CommEnum.EDataType.GoldenUnit);
            var task = CommandManager.CreateCommand(aKey, "黄金眼剪切",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      var exportType = args[2] as ExportSelectModel;
                      InvokeHelper.Invoke(System.Windows.Application.Current, () =>
                      {
                      }, DispatcherPriority.Normal);
                      // A cut only marks the selection here; any move of data happens later inside
                      // BSeniorGolden.Paste when a paste runs.
                      CopyCutPasteHelper.SetData(CopyCutPasteType.CUT, Domain.CommEnum.EDataType.GoldenUnit, db, parentUuid);
                      comTask.Complate(true, null, "剪切完成");
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "导出异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aSelectUuids, aModel);
            }
        }

        /// <summary>
        /// Paste for GoldenUnit, delegated to BSeniorGolden.Paste with the same refresh, clearing
        /// and completion rules as CommonPasteClick.
        /// </summary>
        internal static void GoldenPasteClick(DBKey aKey, List<long> aParentUuidList, CopyCutPasteModel aModel)
        {
            TrackingPaste(Domain.CommEnum.EDataType.GoldenUnit);
            var task = CommandManager.CreateCommand(aKey, "黄金眼粘贴",
              (comTask, args) =>
              {
                  try
                  {
                      if (comTask.IsCancel)
                      {
                          comTask.Complate(null, null, "任务被手动取消");
                          return;
                      }
                      var db = args[0] as DBKey;
                      var parentUuid = args[1] as List<long>;
                      var copy = args[2] as CopyCutPasteModel;
                      var succ = BSeniorGolden.Paste(comTask, db, parentUuid, copy);

                      MainManager.ToDisplayCenter(db);
                      MainManager.ToDisplayTree(db);
                      if (succ)
                      {
                          // A golden cut stays stored after a failed paste, since Clear runs only
                          // on the success branch.
                          if (copy.EditType == CopyCutPasteType.CUT)
                          {//剪切 清除剪切状态
                              CopyCutPasteHelper.Clear();
                          }
                          comTask.Complate(true, null, "粘贴完成");
                      }
                      else
                      {
                          comTask.Complate(false, null, "粘贴中止");
                      }
                  }
                  catch (Exception ex)
                  {
                      Ioc.Default.Print.Error(ex);
                      comTask.Complate(null, null, "任务执行异常");
                  }
              }, Domain.CommEnum.ETaskType.WorkExpendTime, true);
            // As in every method here, a null task means no dialog and so no worker run, although
            // the tracking call above has already happened.
            if (task != null)
            {
                TaskProgressBar bar = new TaskProgressBar(task, true, false, false);
                bar.ShowDialog(aKey, aParentUuidList, aModel);
            }
        }

    }
}

/*
 * Runs word replace, insert and delete edits over selected records for several data categories as
 * background tasks shown behind a progress dialog. Each launcher records a tracking event and asks
 * CommandManager for a TaskCommand bound to its matching Work method. If a command comes back, the
 * launcher opens a TaskProgressBar that passes the Work method a state array of key, selected ids
 * and edit model. Each Work method unpacks that array by position, calls the business routine for
 * its category, refreshes the center and tree views, and completes the command with a success,
 * failure or null outcome. A launcher and its Work method must agree on the order of the array.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.Common.Log;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;

namespace Editor.Application.Command {
  public partial class WordEditCommand {
    #region 通用删改
    /// <summary>
    /// Booking delete routine; it follows the same cancel, unpack, edit, refresh and complete steps
    /// as every other Work method here, with BSeniorBooking performing the delete.
    /// </summary>
    private static void BookingWordDeleteWork(TaskCommand command, object[] state) {
      try {
        // A cancelled command is completed with a null outcome and the user-cancelled message
        // before any state is read, so the edit never runs.
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        // State is read by position with as-casts: slot 0 is the key, slot 1 the selected ids,
        // slot 2 the model. A wrong type yields null here rather than an exception, and a short
        // array throws IndexOutOfRangeException, which the catch turns into the system-error
        // completion.
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordDeleteEditModel model = state[2] as WordDeleteEditModel;
        // The business call also receives the command itself. If it returns null, reading
        // result.Result throws and control ends in the catch.
        AdvEditResult result = BSeniorBooking.WordDelete(command, dbKey, selectedUuid, model);
        // Both views are refreshed before the outcome is examined, so they are redrawn after a
        // failed edit as well as after a successful one.
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        // The first argument of Complate is true for success and false for failure, while null is
        // used for cancellation and exceptions, keeping the three outcomes apart.
        if (result.Result) {
          command.Complate(true, null, "删除成功");
          // The result check runs only on success and only after the command has been completed.
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "删除失败");
        }
      } catch (Exception ex) {
        // Any exception is logged, and the command is still completed with a null outcome and the
        // system-error message.
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// Detail replace launcher. Tracking is recorded before the command is created, so it is logged
    /// even when CreateCommand returns null and no dialog opens.
    /// </summary>
    internal static void DetailWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aModel) {
      TrackingReplace(EDataType.Detail);
      // ETaskType.Task and the trailing true are passed identically by every launcher in this
      // file; only the caption and the work delegate vary.
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "替换", DetailWordReplaceWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        // The array order must match the slots read in DetailWordReplaceWork: key at 0, selected
        // ids at 1, model at 2.
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Replace counterpart of the delete routine above, calling BSeniorDetail.WordReplace and
    /// reporting with the replace messages.
    /// </summary>
    private static void DetailWordReplaceWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordReplaceEditModel model = state[2] as WordReplaceEditModel;
        AdvEditResult result = BSeniorDetail.WordReplace(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "替换成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "替换失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// Detail insert launcher; it differs from the replace launcher only in its tracking call,
    /// model type and work delegate.
    /// </summary>
    internal static void DetailWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aModel) {
      TrackingInsert(EDataType.Detail);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "替换", DetailWordInsertWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Runs BSeniorDetail.WordInsert with the insert model taken from slot 2, using the same
    /// completion outcomes as the replace routine.
    /// </summary>
    private static void DetailWordInsertWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordInsertEditModel model = state[2] as WordInsertEditModel;
        AdvEditResult result = BSeniorDetail.WordInsert(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "替换成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "替换失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// Records a delete for EDataType.Detail, then launches DetailWordDeleteWork through the
    /// progress dialog when a command is created.
    /// </summary>
    internal static void DetailWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aModel) {
      TrackingDelete(EDataType.Detail);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "删除", DetailWordDeleteWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Same steps as the booking delete routine, but the delete is carried out by BSeniorDetail for
    /// the detail category.
    /// </summary>
    private static void DetailWordDeleteWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordDeleteEditModel model = state[2] as WordDeleteEditModel;
        AdvEditResult result = BSeniorDetail.WordDelete(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "删除成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "删除失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// The iOS launchers mirror the detail ones, but they track EDataType.iOS and hand their work
    /// to BSeniorIos.
    /// </summary>
    internal static void SeniorIosWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aModel) {
      TrackingReplace(EDataType.iOS);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "替换", SeniorIosWordReplaceWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Unpacks key, ids and replace model, then calls BSeniorIos.WordReplace and refreshes both
    /// views before completing.
    /// </summary>
    private static void SeniorIosWordReplaceWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordReplaceEditModel model = state[2] as WordReplaceEditModel;
        AdvEditResult result = BSeniorIos.WordReplace(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "替换成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "替换失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// Tracks an insert for EDataType.iOS, then shows the progress dialog for
    /// SeniorIosWordInsertWork.
    /// </summary>
    internal static void SeniorIosWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aModel) {
      TrackingInsert(EDataType.iOS);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "替换", SeniorIosWordInsertWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Insert routine for iOS records; a null model from slot 2 is passed through to
    /// BSeniorIos.WordInsert unchanged.
    /// </summary>
    private static void SeniorIosWordInsertWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordInsertEditModel model = state[2] as WordInsertEditModel;
        AdvEditResult result = BSeniorIos.WordInsert(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "替换成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "替换失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// Tracks a delete for EDataType.iOS before command creation, so the event is recorded even if
    /// no command is returned.
    /// </summary>
    internal static void SeniorIosWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aModel) {
      TrackingDelete(EDataType.iOS);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "删除", SeniorIosWordDeleteWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Delete routine for iOS records; a failed result still refreshes both views and then
    /// completes with false.
    /// </summary>
    private static void SeniorIosWordDeleteWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordDeleteEditModel model = state[2] as WordDeleteEditModel;
        AdvEditResult result = BSeniorIos.WordDelete(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "删除成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "删除失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// The multi variants track EDataType.NewsPaper, while their work routines call
    /// BSeniorIosMulti.
    /// </summary>
    internal static void IosMultiWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aModel) {
      TrackingReplace(EDataType.NewsPaper);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "替换", IosMultiWordReplaceWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Replace routine for the multi category, with the same cancel check, positional unpacking and
    /// completion rules as the other routines.
    /// </summary>
    private static void IosMultiWordReplaceWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordReplaceEditModel model = state[2] as WordReplaceEditModel;
        // The selected ids in slot 1 are passed on as received; an empty list reaches the business
        // call unchanged.
        AdvEditResult result = BSeniorIosMulti.WordReplace(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "替换成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "替换失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// Tracks an insert for EDataType.NewsPaper, then launches IosMultiWordInsertWork behind the
    /// progress dialog.
    /// </summary>
    internal static void IosMultiWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aModel) {
      TrackingInsert(EDataType.NewsPaper);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "替换", IosMultiWordInsertWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }

    /// <summary>
    /// Insert routine for the multi category; its outcome handling matches the other insert
    /// routines.
    /// </summary>
    private static void IosMultiWordInsertWork(TaskCommand command, object[] state) {
      try {
        if (command.IsCancel) {
          command.Complate(null, null, "用户取消");
          return;
        }
        DBKey dbKey = state[0] as DBKey;
        List<long> selectedUuid = state[1] as List<long>;
        WordInsertEditModel model = state[2] as WordInsertEditModel;
        // The command is passed along with the key, ids and model, so BSeniorIosMulti works
        // against the same command that is completed below.
        AdvEditResult result = BSeniorIosMulti.WordInsert(command, dbKey, selectedUuid, model);
        MainManager.ToDisplayCenter(dbKey);
        MainManager.ToDisplayTree(dbKey);
        if (result.Result) {
          command.Complate(true, null, "替换成功");
          CheckManager.AdvEditResultCheck(result);
        } else {
          command.Complate(false, null, "替换失败");
        }
      } catch (Exception ex) {
        HCLog.Print.Error(ex);
        command.Complate(null, null, "系统异常");
      }
    }

    /// <summary>
    /// IosMulti delete launcher. It passes IosMultiWordDeleteWork.
    /// </summary>
    internal static void IosMultiWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aModel) {
      // The tracking event is recorded before the command is requested, so it is counted even when
      // CreateCommand returns null.
      TrackingDelete(EDataType.NewsPaper);
      TaskCommand cmd = CommandManager.CreateCommand(aKey, "删除", IosMultiWordDeleteWork, ETaskType.Task, true);
      if (cmd != null) {
        TaskProgressBar bar = new TaskProgressBar(cmd);
        // The state array must stay in the key, ids, model order that every Work method reads by
        // position.
        bar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
      }
    }
    #endregion
  }
}

/*
 * Runs keyword replace, insert and delete edits over the selected items of one editor database for
 * the sublink, advanced-style (Css) and Android data types, plus the delete work step for iOS.
 * Each internal entry method records the action with the matching Tracking call, asks
 * Manager.CommandManager for a TaskCommand bound to its private work method, and opens a
 * TaskProgressBar dialog with the database key, the selected uuid list and the edit model only
 * when a command comes back. Each work method takes those three values back out of args by
 * position and stops early if the command was cancelled. It then hands them to the business class
 * for that data type (BIos, BSublink, BSeniorCss or BSeniorAndroid), refreshes the center view and
 * tree for the key, and reports through Complate: true on success, false on a failed result, null
 * on cancellation or an exception.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.Common.Helper;
using System;
using System.Collections.Generic;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        #region iOS 删除
        /// <summary>
        /// 执行删除操作
        /// </summary>
        private static void IosWordDeleteWork(TaskCommand _Command, object[] args)
        {
            // Every step below sits in one try, so an exception from unpacking, the BIos call, the
            // refresh or the result check ends the command through the catch instead of escaping
            // the work method.
            try
            {
                // Cancellation is checked once, before any data is touched; when it is set the
                // command completes with a null outcome and the cancellation message, and neither
                // the business call nor the display refresh runs.
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词删除操作全部回滚");
                    return;
                }
                // args is read by position: index 0 is the key, 1 the selected uuid list, 2 the
                // delete model, the same order the entry methods hand to ShowDialog. Each read
                // uses an as cast, so a value of another type arrives as null instead of throwing
                // here.
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordDeleteEditModel model = args[2] as WordDeleteEditModel;
                // BIos.WordDelete also receives the command itself, and the AdvEditResult it
                // returns decides which outcome is reported below.
                AdvEditResult result = BIos.WordDelete(_Command, dbKey, aSelectedUuid, model);
                // The center view and tree are refreshed for this key before the result is
                // inspected, so the display reloads on both success and failure; only the
                // exception path skips the refresh.
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    // Complate runs before AdvEditResultCheck, so the command is already marked
                    // successful when the result check runs; the check is made only on this
                    // branch.
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    // A false result still completes the command, with false as its outcome and no
                    // result check.
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                // The exception is logged first; the command then completes with a null outcome,
                // the same value used for cancellation, so the two cases differ only in their
                // message text.
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }
        #endregion

        #region 子链
        /// <summary>
        /// 替换公共方法
        /// </summary>
        internal static void AdvSublinkWordReplace(DBKey _dbKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            // Tracking runs before the command is created, so the replace is recorded for
            // EDataType.Sublink even when CreateCommand returns null and nothing else happens.
            TrackingReplace(EDataType.Sublink);
            // CreateCommand gets the key, the Constant.替换 label and AdvSublinkWordReplaceWork as
            // the delegate that later does the work.
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.替换, AdvSublinkWordReplaceWork, ETaskType.Editor, true);
            // A null command means no dialog and no work, and the method returns without any other
            // signal to its caller.
            if (_Command != null)
            {
                // The progress bar is built around this command; ShowDialog receives the key,
                // selection and model in the order the work method unpacks them from args.
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行替换操作
        /// </summary>
        private static void AdvSublinkWordReplaceWork(TaskCommand _Command, object[] args)
        {
            try
            {
                // Same early exit as the iOS delete work: the replace cancellation message goes
                // out with a null outcome and BSublink is never called.
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词替换操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                // Slot 2 must hold a WordReplaceEditModel here; an insert or delete model passed
                // in that slot becomes null through the as cast.
                WordReplaceEditModel model = args[2] as WordReplaceEditModel;
                // Everything after this call depends only on result.Result and on whether the call
                // threw.
                AdvEditResult result = BSublink.WordReplace(_Command, dbKey, aSelectedUuid, model);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }

        /// <summary>
        /// 插入公共方法
        /// </summary>
        internal static void AdvSublinkWordInsert(DBKey _dbKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            // Insert is tracked for EDataType.Sublink before the command exists, in the same order
            // as the replace entry above.
            TrackingInsert(EDataType.Sublink);
            // Constant.插入 labels the command and AdvSublinkWordInsertWork is the delegate it runs.
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.插入, AdvSublinkWordInsertWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行插入操作
        /// </summary>
        private static void AdvSublinkWordInsertWork(TaskCommand _Command, object[] args)
        {
            try
            {
                // A cancelled insert completes with a null outcome and the insert message, before
                // any args are read.
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词插入操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                // Slot 2 must be a WordInsertEditModel; the key and uuid list sit in slots 0 and 1
                // as in every work method here.
                WordInsertEditModel model = args[2] as WordInsertEditModel;
                AdvEditResult result = BSublink.WordInsert(_Command, dbKey, aSelectedUuid, model);
                // Refresh happens whether BSublink.WordInsert reported success or failure.
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }

        /// <summary>
        /// 删除公共方法
        /// </summary>
        internal static void AdvSublinkWordDelete(DBKey _dbKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            // Delete is tracked for EDataType.Sublink, again before CreateCommand, so it is
            // recorded even if no command is created.
            TrackingDelete(EDataType.Sublink);
            // Constant.删除 labels the command and AdvSublinkWordDeleteWork is the delegate.
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.删除, AdvSublinkWordDeleteWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行删除操作
        /// </summary>
        private static void AdvSublinkWordDeleteWork(TaskCommand _Command, object[] args)
        {
            try
            {
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词删除操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                // Slot 2 must be a WordDeleteEditModel, the same model type the iOS delete work
                // reads.
                WordDeleteEditModel model = args[2] as WordDeleteEditModel;
                // BSublink.WordDelete takes the same four arguments as BIos.WordDelete; only the
                // business class differs.
                AdvEditResult result = BSublink.WordDelete(_Command, dbKey, aSelectedUuid, model);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    // On success the command completes first and the result check follows, as in
                    // the other work methods.
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }
        #endregion

        #region 高级样式
        /// <summary>
        /// 替换公共方法
        /// </summary>
        internal static void AdvCssWordReplace(DBKey _dbKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            // The advanced-style entries track with EDataType.Css, while their work methods call
            // BSeniorCss.
            TrackingReplace(EDataType.Css);
            // AdvCssWordReplaceWork is the delegate; the label is the same Constant.替换 the sublink
            // replace uses.
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.替换, AdvCssWordReplaceWork, ETaskType.Editor, true);
            // With a null command no progress bar is shown and the replace never runs.
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行替换操作
        /// </summary>
        private static void AdvCssWordReplaceWork(TaskCommand _Command, object[] args)
        {
            try
            {
                // The cancel check comes first, so a cancelled Css replace leaves BSeniorCss
                // untouched and completes with null.
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词替换操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordReplaceEditModel model = args[2] as WordReplaceEditModel;
                // BSeniorCss.WordReplace gets the command, key, selection and replace model in the
                // same order as BSublink.WordReplace.
                AdvEditResult result = BSeniorCss.WordReplace(_Command, dbKey, aSelectedUuid, model);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    // Failure still completes the command with false; AdvEditResultCheck is
                    // skipped.
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }

        /// <summary>
        /// 插入公共方法
        /// </summary>
        internal static void AdvCssWordInsert(DBKey _dbKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            // Insert is tracked for EDataType.Css before the command is created.
            TrackingInsert(EDataType.Css);
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.插入, AdvCssWordInsertWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行插入操作
        /// </summary>
        private static void AdvCssWordInsertWork(TaskCommand _Command, object[] args)
        {
            try
            {
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词插入操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordInsertEditModel model = args[2] as WordInsertEditModel;
                // BSeniorCss.WordInsert does the insert; a failure surfaces either as a false
                // Result or as an exception caught below.
                AdvEditResult result = BSeniorCss.WordInsert(_Command, dbKey, aSelectedUuid, model);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                // Logged exceptions finish the command with a null outcome and the generic
                // exception message.
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }

        /// <summary>
        /// 删除公共方法
        /// </summary>
        internal static void AdvCssWordDelete(DBKey _dbKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            // Delete is tracked for EDataType.Css ahead of CreateCommand.
            TrackingDelete(EDataType.Css);
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.删除, AdvCssWordDeleteWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行删除操作
        /// </summary>
        private static void AdvCssWordDeleteWork(TaskCommand _Command, object[] args)
        {
            try
            {
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词删除操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordDeleteEditModel model = args[2] as WordDeleteEditModel;
                // BSeniorCss.WordDelete receives the delete model read from slot 2.
                AdvEditResult result = BSeniorCss.WordDelete(_Command, dbKey, aSelectedUuid, model);
                // The center view and tree refresh for this key on both outcomes.
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }
        #endregion

        #region 安卓
        /// <summary>
        /// 替换公共方法
        /// </summary>
        internal static void AdvAndroidWordReplace(DBKey _dbKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            // The Android entries track with EDataType.Android and their work methods call
            // BSeniorAndroid.
            TrackingReplace(EDataType.Android);
            // AdvAndroidWordReplaceWork is bound as the delegate under the Constant.替换 label.
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.替换, AdvAndroidWordReplaceWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行替换操作
        /// </summary>
        private static void AdvAndroidWordReplaceWork(TaskCommand _Command, object[] args)
        {
            try
            {
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词替换操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordReplaceEditModel model = args[2] as WordReplaceEditModel;
                // BSeniorAndroid.WordReplace takes the same argument order as the sublink and Css
                // replace calls.
                AdvEditResult result = BSeniorAndroid.WordReplace(_Command, dbKey, aSelectedUuid, model);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    // The result check runs only after success has been reported through Complate.
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                _Command.Complate(null, null, "操作异常");
            }
        }

        /// <summary>
        /// 插入公共方法
        /// </summary>
        internal static void AdvAndroidWordInsert(DBKey _dbKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            // Insert is tracked for EDataType.Android before the command is created.
            TrackingInsert(EDataType.Android);
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.插入, AdvAndroidWordInsertWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 执行插入操作
        /// </summary>
        private static void AdvAndroidWordInsertWork(TaskCommand _Command, object[] args)
        {
            try
            {
                if (_Command.IsCancel)
                {
                    _Command.Complate(null, null, "用户中断操作,关键词插入操作全部回滚");
                    return;
                }
                DBKey dbKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordInsertEditModel model = args[2] as WordInsertEditModel;
                // BSeniorAndroid.WordInsert performs the insert for the unpacked selection and
                // model.
                AdvEditResult result = BSeniorAndroid.WordInsert(_Command, dbKey, aSelectedUuid, model);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    _Command.Complate(true, null, "操作成功");
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    _Command.Complate(false, null, "操作失败");
                }
            }
            catch (Exception ex)
            {
                Common.LogTrace.FrameLogger.Print.Error(ex);
                // As in every work method here, an exception completes the command with null after
                // logging.
                _Command.Complate(null, null, "操作异常");
            }
        }

        /// <summary>
        /// 删除公共方法
        /// </summary>
        internal static void AdvAndroidWordDelete(DBKey _dbKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            // Delete is tracked for EDataType.Android before CreateCommand, so it is recorded even
            // when no command comes back.
            TrackingDelete(EDataType.Android);
            // CreateCommand binds AdvAndroidWordDeleteWork as the delegate under the Constant.删除
            // label.
            TaskCommand _Command = Manager.CommandManager.CreateCommand(_dbKey, Constant.删除, AdvAndroidWordDeleteWork, ETaskType.Editor, true);
            if (_Command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new CustomControls.CustomProgressBar.TaskProgressBar(_Command);
                // ShowDialog gets the key, selection and delete model in the slot order that
                // delete work methods read from args.
                taskProgressBar.ShowDialog(_dbKey, aSelectedUuid, model);
            }
        }
        #endregion
    }
}

/*
 * Runs word replace, insert and delete edits for several senior data types as tasks shown in a
 * progress dialog. Each launcher first records the kind of edit with a Tracking call. It then asks
 * CommandManager for a TaskCommand bound to its matching Work method and, if one comes back, opens
 * a TaskProgressBar that hands the key, selected ids and edit model to that worker as an object
 * array. Each worker passes a guard check, honours cancellation, calls the matching BSenior edit,
 * refreshes the center and tree views and reports the outcome through Complate. Launchers and
 * workers share no fields; they talk only through the TaskCommand and the positional array.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using System;
using Editor.BLL.EditorDB;
using Editor.Application.Common;
using Editor.Application.Manager;
using System.Collections.Generic;
using LogHelpers;
using System.Windows.Documents;
using Pro.PlatformShenma;
using Editor.Application.CustomControls.CustomProgressBar;
using System.Windows;
using StringProtection;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        /// <summary>
        /// 安卓全功能版-删词  
        /// </summary>
        static void AdvAndroidWordDeleteWork(TaskCommand aCommand, object[] aParam)
        {
            // The whole body runs only when this Check call returns true. When it returns false
            // the method ends without calling Complate, so no outcome is reported for the task on
            // that path.
            if (StringProtection.ProtectedStrings.Check(3952))
            {
                try
                {
                    // Cancellation is tested once, before any edit runs. A cancelled task is
                    // completed with a null result rather than true or false, so the caller sees a
                    // third state distinct from success and failure.
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96316), 0);
                        return;
                    }

                    // The parameters are read by position with as-casts. An element of the wrong
                    // type becomes null and is passed on to the edit call unchanged. An array
                    // shorter than three throws IndexOutOfRangeException, which the catch below
                    // turns into a null completion.
                    DBKey aKey = aParam[0] as DBKey;
                    List<long> aSelectedUuid = aParam[1] as List<long>;
                    WordDeleteEditModel aWordDelete = aParam[2] as WordDeleteEditModel;

                    // The command itself is passed into the edit so the edit routine can work with
                    // the same task. For example, it can check IsCancel or report progress against
                    // it.
                    AdvEditResult advEditResult = BSeniorAndroid.WordDelete(aCommand, aKey, aSelectedUuid, aWordDelete);
                    // Both views are refreshed as soon as the edit returns, whatever its Result,
                    // so a partly applied edit is still shown. If the edit throws, these refreshes
                    // are skipped because control jumps to the catch.
                    MainManager.ToDisplayCenter(aKey);
                    MainManager.ToDisplayTree(aKey);

                    // On success Complate is called first and AdvEditResultCheck only afterwards,
                    // so the task is already reported finished when the result check runs. An
                    // exception thrown by that check lands in the catch and calls Complate a
                    // second time, with null.
                    if (advEditResult.Result)
                    {
                        aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96324), 0);
                        CheckManager.AdvEditResultCheck(advEditResult);
                    }
                    else
                    {
                        // A false Result skips AdvEditResultCheck entirely; only successful edits
                        // are passed on to it.
                        aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96332), 0);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the parameter reads, the edit, the refreshes or the
                    // success path is logged and reported as a null result, the same value used
                    // for cancellation. The two cases are told apart only by the message text.
                    var printLog = LogManager.CreateWriteLog();
                    printLog.Print.Error(ex);
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96340), 0);
                }
            }
        }

        /// <summary>
        /// 图文链接版-修改词语 
        /// </summary>
        internal static void ImgLinkWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aWordEdit)
        {
            // Tracking runs before the command is created, so the replace is recorded even when
            // CreateCommand returns null and no dialog appears.
            TrackingReplace(EDataType.SeniorImgLink);

            // The worker is bound by delegate here and run by the task machinery behind the
            // dialog, not called directly by this method.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96348), new TaskCommand.WorkEventHandler(ImgLinkWordReplaceWork), ETaskType.SeniorLocalSrc, true);
            // A null command means no task was created; the method then shows nothing and returns
            // silently, with no error reported to the caller.
            if (taskCommand != null)
            {
                // The dialog owns the run of the command; the arguments given to ShowDialog become
                // the aParam array seen by the worker.
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                // The arguments are passed in the order key, selected ids, edit model. The worker
                // reads them back by position as aParam[0], [1] and [2], so this order must stay
                // in step with ImgLinkWordReplaceWork.
                dialog.ShowDialog(aKey, aSelectedUuid, aWordEdit);
            }
        }

        /// <summary>
        /// 图文链接版-修改词语 
        /// </summary>
        private static void ImgLinkWordReplaceWork(TaskCommand aCommand, object[] aParam)
        {
            // Same guard as in AdvAndroidWordDeleteWork: when Check returns false, no Complate
            // call is made for this task.
            if (StringProtection.ProtectedStrings.Check(3956))
            {
                try
                {
                    // A cancelled task is completed with null before any parameter is read, so a
                    // cancelled run never touches the data.
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96364), 0);
                        return;
                    }

                    // The as-casts must match the order used by ImgLinkWordReplace; a mismatch
                    // yields nulls rather than a cast exception.
                    DBKey aKey = aParam[0] as DBKey;
                    List<long> aSelectedUuid = aParam[1] as List<long>;
                    WordReplaceEditModel aWordEdit = aParam[2] as WordReplaceEditModel;

                    // The image-link replace is done by BSeniorImgLink; this worker only wraps it
                    // with cancellation, refresh and result reporting.
                    AdvEditResult advEditResult = BSeniorImgLink.WordReplace(aCommand, aKey, aSelectedUuid, aWordEdit);
                    MainManager.ToDisplayCenter(aKey);
                    MainManager.ToDisplayTree(aKey);

                    // Result decides between true and false; AdvEditResultCheck sees only
                    // successful results, after the task is already marked complete.
                    if (advEditResult.Result)
                    {
                        aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96372), 0);
                        CheckManager.AdvEditResultCheck(advEditResult);
                    }
                    else
                    {
                        aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96380), 0);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and mapped to a null completion, so the dialog still
                    // receives an outcome.
                    var printLog = LogManager.CreateWriteLog();
                    printLog.Print.Error(ex);
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96388), 0);
                }
            }
        }

        /// <summary>
        /// 图文链接版-插入词语
        /// </summary>
        internal static void ImgLinkWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aWordInsert)
        {
            // The insert is tracked before the command exists, so it is recorded even if no task
            // is created.
            TrackingInsert(EDataType.SeniorImgLink);

            // The delegate ties this command to ImgLinkWordInsertWork; the flow is the same as in
            // ImgLinkWordReplace.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96396), new TaskCommand.WorkEventHandler(ImgLinkWordInsertWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                // The order key, selected ids, insert model must match how
                // ImgLinkWordInsertWork reads aParam.
                dialog.ShowDialog(aKey, aSelectedUuid, aWordInsert);
            }
        }

        /// <summary>
        /// Unlike the workers above, the guard here is written as an early return, but the effect
        /// is identical: a false Check ends the method before any Complate call.
        /// </summary>
        private static void ImgLinkWordInsertWork(TaskCommand aCommand, object[] aParam)
        {
            if (!StringProtection.ProtectedStrings.Check(3960))
            {
                return;
            }

            try
            {
                // Cancellation is checked before the parameters are read, so a cancelled insert
                // returns with a null result and changes nothing.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96412), 0);
                    return;
                }

                // Positions 0, 1 and 2 must hold the key, the id list and the insert model, as
                // passed by ImgLinkWordInsert.
                DBKey aKey = aParam[0] as DBKey;
                List<long> aSelectedUuid = aParam[1] as List<long>;
                WordInsertEditModel aWordInsert = aParam[2] as WordInsertEditModel;

                // BSeniorImgLink.WordInsert receives the command along with the key, ids and
                // model; whether it does anything further is up to that routine.
                AdvEditResult advEditResult = BSeniorImgLink.WordInsert(aCommand, aKey, aSelectedUuid, aWordInsert);
                // Views are refreshed before the result is inspected, so the display also updates
                // when the insert reports failure.
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);

                if (advEditResult.Result)
                {
                    // Complate comes before AdvEditResultCheck, so a throw from the check leads to
                    // a second, null completion in the catch.
                    aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96420), 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96428), 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the task is finished with null, the same result as a
                // cancellation.
                var printLog = LogManager.CreateWriteLog();
                printLog.Print.Error(ex);
                aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96436), 0);
            }
        }

        /// <summary>
        /// 图文链接版-删除词语
        /// </summary>
        internal static void ImgLinkWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aWordDelete)
        {
            // The delete is recorded before the command exists, even when no task is created.
            TrackingDelete(EDataType.SeniorImgLink);

            // A null command leaves this method with no dialog and no error.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96444), new TaskCommand.WorkEventHandler(ImgLinkWordDeleteWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                // The dialog passes key, ids and delete model to ImgLinkWordDeleteWork in that
                // order.
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                dialog.ShowDialog(aKey, aSelectedUuid, aWordDelete);
            }
        }

        private static void ImgLinkWordDeleteWork(TaskCommand aCommand, object[] aParam)
        {
            // A false Check returns before the try, so the task gets no Complate call from this
            // worker.
            if (!StringProtection.ProtectedStrings.Check(3964))
            {
                return;
            }

            try
            {
                // A cancelled delete is reported with null and leaves the data untouched.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96460), 0);
                    return;
                }

                // Wrong-typed elements become null through the as-casts and are still handed to
                // the delete.
                DBKey aKey = aParam[0] as DBKey;
                List<long> aSelectedUuid = aParam[1] as List<long>;
                WordDeleteEditModel aWordDelete = aParam[2] as WordDeleteEditModel;

                // The delete, the refreshes and the result check follow the same order as the
                // other workers.
                AdvEditResult advEditResult = BSeniorImgLink.WordDelete(aCommand, aKey, aSelectedUuid, aWordDelete);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);

                if (advEditResult.Result)
                {
                    // Successful deletes are completed with true before their result is checked.
                    aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96468), 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    // A failed delete reports false and skips the result check.
                    aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96476), 0);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged, then reported as a null completion.
                var printLog = LogManager.CreateWriteLog();
                printLog.Print.Error(ex);
                aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96484), 0);
            }
        }

        /// <summary>
        /// 黄金版-修改词语 
        /// </summary>
        internal static void GoldenWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aWordEdit)
        {
            // Golden replaces are tracked under SeniorGolden before the command is requested.
            TrackingReplace(EDataType.SeniorGolden);

            // Same setup as the image-link launchers, but bound to GoldenWordReplaceWork.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96492), new TaskCommand.WorkEventHandler(GoldenWordReplaceWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                // The argument order has to match GoldenWordReplaceWork's aParam indexes.
                dialog.ShowDialog(aKey, aSelectedUuid, aWordEdit);
            }
        }

        /// <summary>
        /// 黄金版-修改词语 
        /// </summary>
        private static void GoldenWordReplaceWork(TaskCommand aCommand, object[] aParam)
        {
            // A false Check ends the worker before any Complate call.
            if (!StringProtection.ProtectedStrings.Check(3968))
            {
                return;
            }

            try
            {
                // Cancellation yields a null result before any parameter is read.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96508), 0);
                    return;
                }

                // Parameter reads depend on GoldenWordReplace passing key, ids and model in that
                // order.
                DBKey aKey = aParam[0] as DBKey;
                List<long> aSelectedUuid = aParam[1] as List<long>;
                WordReplaceEditModel aWordEdit = aParam[2] as WordReplaceEditModel;

                // The golden replace is done by BSeniorGolden; this worker handles only
                // cancellation, refresh and reporting.
                AdvEditResult advEditResult = BSeniorGolden.WordReplace(aCommand, aKey, aSelectedUuid, aWordEdit);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);

                // True or false comes from Result; only true leads on to AdvEditResultCheck, after
                // completion.
                if (advEditResult.Result)
                {
                    aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96516), 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96524), 0);
                }
            }
            catch (Exception ex)
            {
                // Logged exceptions end the task with null.
                var printLog = LogManager.CreateWriteLog();
                printLog.Print.Error(ex);
                aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96532), 0);
            }
        }

        /// <summary>
        /// 黄金版-插入词语
        /// </summary>
        internal static void GoldenWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aWordInsert)
        {
            // Inserts are tracked under SeniorGolden even when the command is not created.
            TrackingInsert(EDataType.SeniorGolden);

            // A null command means no dialog is shown and the method returns.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96540), new TaskCommand.WorkEventHandler(GoldenWordInsertWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                // The dialog feeds key, ids and insert model to GoldenWordInsertWork by position.
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                dialog.ShowDialog(aKey, aSelectedUuid, aWordInsert);
            }
        }

        /// <summary>
        /// 黄金版-插入词语
        /// </summary>
        private static void GoldenWordInsertWork(TaskCommand aCommand, object[] aParam)
        {
            // A false Check ends the worker before any Complate call.
            if (!StringProtection.ProtectedStrings.Check(3972))
            {
                return;
            }

            try
            {
                // A cancelled insert is reported with null and nothing is edited.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96556), 0);
                    return;
                }

                // Positions 0, 1 and 2 hold the key, ids and insert model; wrong types become
                // null.
                DBKey aKey = aParam[0] as DBKey;
                List<long> aSelectedUuid = aParam[1] as List<long>;
                WordInsertEditModel aWordInsert = aParam[2] as WordInsertEditModel;

                // BSeniorGolden.WordInsert does the edit; the views below refresh whether it
                // succeeds or not.
                AdvEditResult advEditResult = BSeniorGolden.WordInsert(aCommand, aKey, aSelectedUuid, aWordInsert);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);

                // Success completes with true, then runs AdvEditResultCheck on the result.
                if (advEditResult.Result)
                {
                    aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96564), 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96572), 0);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the task is finished with null.
                var printLog = LogManager.CreateWriteLog();
                printLog.Print.Error(ex);
                aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96580), 0);
            }
        }

        /// <summary>
        /// 黄金版-删除词语
        /// </summary>
        internal static void GoldenWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aWordDelete)
        {
            // Deletes are tracked under SeniorGolden before the command is requested.
            TrackingDelete(EDataType.SeniorGolden);

            // Same launcher flow, bound to GoldenWordDeleteWork; a null command shows nothing.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96588), new TaskCommand.WorkEventHandler(GoldenWordDeleteWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                // The argument order must match GoldenWordDeleteWork.
                dialog.ShowDialog(aKey, aSelectedUuid, aWordDelete);
            }
        }

        /// <summary>
        /// 黄金版-删除词语
        /// </summary>
        private static void GoldenWordDeleteWork(TaskCommand aCommand, object[] aParam)
        {
            // A false Check ends the worker before any Complate call.
            if (!StringProtection.ProtectedStrings.Check(3976))
            {
                return;
            }

            try
            {
                // Cancellation completes with null before the delete runs.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96604), 0);
                    return;
                }

                // The casts rely on GoldenWordDelete's argument order.
                DBKey aKey = aParam[0] as DBKey;
                List<long> aSelectedUuid = aParam[1] as List<long>;
                WordDeleteEditModel aWordDelete = aParam[2] as WordDeleteEditModel;

                // BSeniorGolden.WordDelete runs the delete; refreshes follow whatever its result.
                AdvEditResult advEditResult = BSeniorGolden.WordDelete(aCommand, aKey, aSelectedUuid, aWordDelete);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);

                // Only a true Result reaches AdvEditResultCheck, and only after Complate(true).
                if (advEditResult.Result)
                {
                    aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96612), 0);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96620), 0);
                }

            }
            catch (Exception ex)
            {
                // Logged exceptions finish the task with null, as cancellation does.
                var printLog = LogManager.CreateWriteLog();
                printLog.Print.Error(ex);
                aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96628), 0);
            }
        }

        #region Android多级页面

        /// <summary>
        /// 安卓多级页面-修改词语 
        /// </summary>
        internal static void AndroidMultiWordReplace(DBKey aKey, List<long> aSelectedUuid, WordReplaceEditModel aWordEdit)
        {
            // Replaces for Android multi-page data are tracked under SeniorAndroidMulti first.
            TrackingReplace(EDataType.SeniorAndroidMulti);

            // Bound to AndroidMultiWordReplaceWork; a null command skips the dialog.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96636), new TaskCommand.WorkEventHandler(AndroidMultiWordReplaceWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                // The dialog hands key, ids and replace model to the worker in that order.
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                dialog.ShowDialog(aKey, aSelectedUuid, aWordEdit);
            }
        }

        /// <summary>
        /// 安卓多级页面-修改词语 
        /// </summary>
        private static void AndroidMultiWordReplaceWork(TaskCommand aCommand, object[] aParam)
        {
            // The body runs only when Check is true; otherwise no Complate call is made.
            if (StringProtection.ProtectedStrings.Check(3980))
            {
                try
                {
                    // A cancelled replace completes with null before anything is read.
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96652), 0);
                        return;
                    }

                    // As in the other workers, the as-casts give null for wrongly typed elements.
                    DBKey aKey = aParam[0] as DBKey;
                    List<long> aSelectedUuid = aParam[1] as List<long>;
                    WordReplaceEditModel aWordEdit = aParam[2] as WordReplaceEditModel;

                    // BSeniorAndroidMulti.WordReplace performs the edit; the views refresh
                    // afterwards regardless of Result.
                    AdvEditResult advEditResult = BSeniorAndroidMulti.WordReplace(aCommand, aKey, aSelectedUuid, aWordEdit);
                    MainManager.ToDisplayCenter(aKey);
                    MainManager.ToDisplayTree(aKey);

                    // Success is reported before AdvEditResultCheck runs; failure skips the check.
                    if (advEditResult.Result)
                    {
                        aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96660), 0);
                        CheckManager.AdvEditResultCheck(advEditResult);
                    }
                    else
                    {
                        aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96668), 0);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and reported as a null completion.
                    var printLog = LogManager.CreateWriteLog();
                    printLog.Print.Error(ex);
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96676), 0);
                }
            }
        }

        /// <summary>
        /// 安卓多级页面-插入词语
        /// </summary>
        internal static void AndroidMultiWordInsert(DBKey aKey, List<long> aSelectedUuid, WordInsertEditModel aWordInsert)
        {
            // Inserts for Android multi-page data are tracked before the command is created.
            TrackingInsert(EDataType.SeniorAndroidMulti);

            // Bound to AndroidMultiWordInsertWork; nothing is shown if the command is null.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96684), new TaskCommand.WorkEventHandler(AndroidMultiWordInsertWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                // The argument order must match AndroidMultiWordInsertWork.
                dialog.ShowDialog(aKey, aSelectedUuid, aWordInsert);
            }
        }

        /// <summary>
        /// Follows the same steps as AndroidMultiWordReplaceWork, calling the insert routine
        /// instead.
        /// </summary>
        private static void AndroidMultiWordInsertWork(TaskCommand aCommand, object[] aParam)
        {
            // A false Check skips the whole body, so no outcome is reported.
            if (StringProtection.ProtectedStrings.Check(3984))
            {
                try
                {
                    // A cancelled insert completes with null and leaves the data unchanged.
                    if (aCommand.IsCancel)
                    {
                        aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96700), 0);
                        return;
                    }

                    // Reads depend on AndroidMultiWordInsert's argument order.
                    DBKey aKey = aParam[0] as DBKey;
                    List<long> aSelectedUuid = aParam[1] as List<long>;
                    WordInsertEditModel aWordInsert = aParam[2] as WordInsertEditModel;

                    // The insert is done by BSeniorAndroidMulti, and the views refresh whatever it
                    // returns.
                    AdvEditResult advEditResult = BSeniorAndroidMulti.WordInsert(aCommand, aKey, aSelectedUuid, aWordInsert);
                    MainManager.ToDisplayCenter(aKey);
                    MainManager.ToDisplayTree(aKey);

                    // True completes the task and then checks the result; false only completes it.
                    if (advEditResult.Result)
                    {
                        aCommand.Complate(true, null, StringProtection.ProtectedStrings.Get(96708), 0);
                        CheckManager.AdvEditResultCheck(advEditResult);
                    }
                    else
                    {
                        aCommand.Complate(false, null, StringProtection.ProtectedStrings.Get(96716), 0);
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions are logged, then the task is finished with null.
                    var printLog = LogManager.CreateWriteLog();
                    printLog.Print.Error(ex);
                    aCommand.Complate(default(bool?), null, StringProtection.ProtectedStrings.Get(96724), 0);
                }
            }
        }

        /// <summary>
        /// 安卓多级页面-删除词语
        /// </summary>
        internal static void AndroidMultiWordDelete(DBKey aKey, List<long> aSelectedUuid, WordDeleteEditModel aWordDelete)
        {
            // Deletes for Android multi-page data are tracked before the command is requested.
            TrackingDelete(EDataType.SeniorAndroidMulti);

            // The command is bound to AndroidMultiWordDeleteWork; a null command shows no dialog.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, StringProtection.ProtectedStrings.Get(96732), new TaskCommand.WorkEventHandler(AndroidMultiWordDeleteWork), ETaskType.SeniorLocalSrc, true);
            if (taskCommand != null)
            {
                // The dialog passes key, ids and delete model to the worker by position.
                TaskProgressBar dialog = new TaskProgressBar(taskCommand, true, false, false);
                dialog.ShowDialog(aKey, aSelectedUuid, aWordDelete);
            }
        }
        #endregion
    }
}

/*
 * Runs batch word replace, insert and delete edits for Booth, Banner and Booking data, plus an
 * Android multi-word delete, as commands shown in a progress window. Each internal entry method
 * first records the operation type through a Tracking call. It then asks the command manager for a
 * command bound to a private worker and, if one comes back, opens a TaskProgressBar that is handed
 * dbKey, the selected ids and the edit model as a three-element array. Each worker checks for
 * cancellation, unpacks that array by position and runs the matching BSenior operation. It then
 * refreshes the center and tree views for the same key and completes the command with true, false
 * or null. Only a successful edit also runs an edit-result check, and that check comes after
 * completion.
 */
using Editor.Application.Entities;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
        /// <summary>
        /// Worker for an Android multi-word delete. It expects args as DBKey, List&lt;long&gt; of
        /// selected ids and WordDeleteEditModel, in that order, and reports its outcome through
        /// command.Complate instead of a return value.
        /// </summary>
        private static void AndroidMultiWordDeleteWork(TaskCommand command, object[] args)
        {
            try
            {
                // IsCancel is read once, before any data is touched; a cancel raised later is left
                // to the operation, which receives the same command.
                if (command.IsCancel)
                {
                    // A null first argument marks cancellation, while success passes true and a
                    // failed edit passes false, which keeps the three outcomes distinct.
                    command.Complate(default(bool?), default(object), Msg.Anne4Ry0);
                    return;
                }
                // The as casts give null for an element of the wrong type instead of throwing, so
                // an array built in another order reaches the operation with nulls. An array
                // shorter than three throws and ends in the catch.
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordDeleteEditModel;
                // The command itself is passed through to the operation, and the returned object's
                // Result flag picks which completion follows.
                var result = BSeniorAndroidMulti.WordDelete(command, dbKey, aSelectedUuid, editModel);
                // Both views reload before the result is inspected, so they refresh after a failed
                // edit as well as a successful one, but not after a cancel or an exception.
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    // Completion is signalled before the result check, so the check runs when the
                    // command already reports success.
                    command.Complate(true, default(object), Msg.ThreadLocalHomeO3Pv);
                    // Only the success path reaches this check; a false result skips it.
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                // A false result uses the same message as the exception path below, so the two
                // differ only in the false versus null value passed first.
                command.Complate(false, default(object), Msg.BW_OPERATION_FAIL);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; the command is still completed, with
                // null, so this path also ends the task.
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.BW_OPERATION_FAIL);
            }
        }

        #region Booth
        /// <summary>
        /// Booth replace entry. It binds BoothWordReplaceWork under the batch-replace title that
        /// the Banner and Booking replace entries also use.
        /// </summary>
        internal static void BoothWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel editModel)
        {
            // Tracking runs before the command exists, so the operation is recorded even when
            // CreateCommand returns null and no work starts.
            TrackingReplace(EDataType.Booth);
            // ETaskType.Silent and true are passed unchanged by every entry method here; only the
            // title message and the bound worker vary.
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.BW_BATCH_REPLACE, new TaskCommand.WorkEventHandler(BoothWordReplaceWork), ETaskType.Silent, true);
            // With a null command nothing is shown and the worker is never started from here.
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                // The array order must match the indices the worker reads: key at 0, selected ids
                // at 1, edit model at 2.
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Booth replace worker. It follows the Android delete flow but casts args[2] to
        /// WordReplaceEditModel and calls BSeniorBooth.WordReplace.
        /// </summary>
        private static void BoothWordReplaceWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.IntgGO6); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordReplaceEditModel;
                // An array built for insert or delete would leave editModel null at this call,
                // because the cast above does not throw.
                var result = BSeniorBooth.WordReplace(command, dbKey, aSelectedUuid, editModel);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.TransactionMultilinkedAppJoined);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                // As in the Android delete worker, a false result and an exception share one
                // failure message.
                command.Complate(false, default(object), Msg.BW_OPERATION_FAIL);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.BW_OPERATION_FAIL);
            }
        }
        /// <summary>
        /// Booth insert entry. Unlike the replace and delete entries, each insert entry uses its
        /// own title message instead of a shared one.
        /// </summary>
        internal static void BoothWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel editModel)
        {
            TrackingInsert(EDataType.Booth);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.AccountRecord, new TaskCommand.WorkEventHandler(BoothWordInsertWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Booth insert worker. It casts args[2] to WordInsertEditModel and otherwise keeps the
        /// cancel, refresh, complete and check order of the other workers.
        /// </summary>
        private static void BoothWordInsertWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.InterprocessEventWithMore0CallbacksP7f);
                    return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordInsertEditModel;
                var result = BSeniorBooth.WordInsert(command, dbKey, aSelectedUuid, editModel);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.Glory);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                // Here a false result and an exception get different messages, unlike the Android
                // delete and Booth replace workers.
                command.Complate(false, default(object), Msg.ExecutionStatusTable);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.DescriptionTable);
            }
        }
        /// <summary>
        /// Booth delete entry. It shares the WORD_QUICK_DELETE title with the Banner and Booking
        /// delete entries.
        /// </summary>
        internal static void BoothWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel editModel)
        {
            TrackingDelete(EDataType.Booth);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.WORD_QUICK_DELETE, new TaskCommand.WorkEventHandler(BoothWordDeleteWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Booth delete worker. Its cancel and success messages match the Android multi-word
        /// delete, but its two failure messages are its own.
        /// </summary>
        private static void BoothWordDeleteWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.Anne4Ry0); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordDeleteEditModel;
                var result = BSeniorBooth.WordDelete(command, dbKey, aSelectedUuid, editModel);
                // If either refresh throws, control jumps to the catch and the command completes
                // with null even though the delete call already returned.
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.ThreadLocalHomeO3Pv);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                command.Complate(false, default(object), Msg.TopApiKxYo);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.QcN2DRq3);
            }
        }
        #endregion
        #region Banner
        /// <summary>
        /// Banner replace entry. It matches the Booth one apart from the tracked EDataType.Banner
        /// and the worker it binds.
        /// </summary>
        internal static void BannerWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel editModel)
        {
            TrackingReplace(EDataType.Banner);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.BW_BATCH_REPLACE, new TaskCommand.WorkEventHandler(BannerWordReplaceWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Banner replace worker. It dispatches to BSeniorBanner and reports distinct messages for
        /// cancel, success, a false result and an exception.
        /// </summary>
        private static void BannerWordReplaceWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.ULxkS4sU); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordReplaceEditModel;
                var result = BSeniorBanner.WordReplace(command, dbKey, aSelectedUuid, editModel);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                // A true Result is the only way to reach the result check; an exception thrown by
                // the operation goes straight to the catch.
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.IllegalDeleteRulesFjhluiqz);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                command.Complate(false, default(object), Msg.MessagesAndroidXJssK);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.MtildeoF);
            }
        }
        /// <summary>
        /// Banner insert entry. Its title message differs from the Booth and Booking insert titles.
        /// </summary>
        internal static void BannerWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel editModel)
        {
            TrackingInsert(EDataType.Banner);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.CostPerForm, new TaskCommand.WorkEventHandler(BannerWordInsertWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Banner insert worker. It needs a WordInsertEditModel at args[2] and calls
        /// BSeniorBanner.WordInsert with the command, key and ids.
        /// </summary>
        private static void BannerWordInsertWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.UnderlineColorLengthQweyUyVez); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordInsertEditModel;
                var result = BSeniorBanner.WordInsert(command, dbKey, aSelectedUuid, editModel);
                // Views are refreshed by dbKey, so the key passed at index 0 decides which data
                // the center and tree reload.
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.LogPerformanceTree8ZpK);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                command.Complate(false, default(object), Msg.SizeOutOfRangeDiArafaG);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.BandNotFoundSymbolpNlFrH);
            }
        }
        /// <summary>
        /// Banner delete entry. It records a delete for EDataType.Banner and binds
        /// BannerWordDeleteWork under the shared delete title.
        /// </summary>
        internal static void BannerWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel editModel)
        {
            TrackingDelete(EDataType.Banner);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.WORD_QUICK_DELETE, new TaskCommand.WorkEventHandler(BannerWordDeleteWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Banner delete worker. It casts args[2] to WordDeleteEditModel and calls
        /// BSeniorBanner.WordDelete.
        /// </summary>
        private static void BannerWordDeleteWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.InternalServerErrorDGuwPti5); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordDeleteEditModel;
                var result = BSeniorBanner.WordDelete(command, dbKey, aSelectedUuid, editModel);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.ListAppPc0EWd);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                // A false Result completes with false and skips the result check, so nothing after
                // this call runs for a failed delete.
                command.Complate(false, default(object), Msg.ItemsODIgoy);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.MTiuexcb);
            }
        }
        #endregion
        #region Booking
        /// <summary>
        /// Booking replace entry. It records EDataType.Booking and uses the same batch-replace
        /// title as the Booth and Banner replaces.
        /// </summary>
        internal static void BookingWordReplace(DBKey dbKey, List<long> aSelectedUuid, WordReplaceEditModel editModel)
        {
            TrackingReplace(EDataType.Booking);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.BW_BATCH_REPLACE, new TaskCommand.WorkEventHandler(BookingWordReplaceWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Booking replace worker. It unpacks the same three positions as the other replace workers
        /// and calls BSeniorBooking.WordReplace.
        /// </summary>
        private static void BookingWordReplaceWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.BU4byUeX); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordReplaceEditModel;
                var result = BSeniorBooking.WordReplace(command, dbKey, aSelectedUuid, editModel);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    // Success completes with true first; AdvEditResultCheck then receives the
                    // whole result object, not just its flag.
                    command.Complate(true, default(object), Msg.IllegalReferenceIjpbQi3V);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                command.Complate(false, default(object), Msg.CopyRsMw97Vg);
            }
            catch (Exception ex)
            {
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.CCprfTe4);
            }
        }
        /// <summary>
        /// Booking insert entry. Its title message is separate from the Booth and Banner insert
        /// titles.
        /// </summary>
        internal static void BookingWordInsert(DBKey dbKey, List<long> aSelectedUuid, WordInsertEditModel editModel)
        {
            TrackingInsert(EDataType.Booking);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.CircularDependency, new TaskCommand.WorkEventHandler(BookingWordInsertWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        /// <summary>
        /// Booking insert worker. It checks for cancellation, casts args[2] to WordInsertEditModel
        /// and calls BSeniorBooking.WordInsert.
        /// </summary>
        private static void BookingWordInsertWork(TaskCommand command, object[] args)
        {
            try
            {
                if (command.IsCancel)
                {
                    command.Complate(default(bool?), default(object), Msg.UpperCaseTaskType6gSzYQc); return;
                }
                var dbKey = args[0] as DBKey;
                var aSelectedUuid = args[1] as List<long>;
                var editModel = args[2] as WordInsertEditModel;
                var result = BSeniorBooking.WordInsert(command, dbKey, aSelectedUuid, editModel);
                Manager.MainManager.ToDisplayCenter(dbKey);
                Manager.MainManager.ToDisplayTree(dbKey);
                if (result.Result)
                {
                    command.Complate(true, default(object), Msg.PreExistedDgEHZpI);
                    Manager.CheckManager.AdvEditResultCheck(result);
                    return;
                }
                command.Complate(false, default(object), Msg.KeyboardNavigationPnvvE);
            }
            catch (Exception ex)
            {
                // Logging happens before completion, so the exception is recorded even if the
                // completion call fails.
                LogFactory.GetInstance().Print.Error(ex);
                command.Complate(default(bool?), default(object), Msg.ListAppExc3def7eg4);
            }
        }
        /// <summary>
        /// Starts a word delete for Booking. It hands BookingWordDeleteWork to the command as
        /// its worker, and that handler must accept the same three-element args array.
        /// </summary>
        internal static void BookingWordDelete(DBKey dbKey, List<long> aSelectedUuid, WordDeleteEditModel editModel)
        {
            // The delete is recorded for EDataType.Booking before the command is requested, so it
            // counts even when no command is created.
            TrackingDelete(EDataType.Booking);
            var cmd = Manager.CommandManager.CreateCommand(dbKey, Msg.WORD_QUICK_DELETE, new TaskCommand.WorkEventHandler(BookingWordDeleteWork), ETaskType.Silent, true);
            if (cmd != null)
            {
                var window = new CustomControls.CustomProgressBar.TaskProgressBar(cmd, true, false, false);
                // The key, ids and model go in the order every worker here reads them; when cmd is
                // null this step and the worker are skipped.
                window.ShowDialog(new object[] { dbKey, aSelectedUuid, editModel });
            }
        }
        #endregion
    }
}

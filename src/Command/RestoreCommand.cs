/*
 * Restores items from the recycle bin, with one pair of static methods for each data type. Each
 * internal Restore method records a tracking click and asks CommandManager for a task command
 * bound to its Do method. When a command comes back, it opens a TaskProgressBar dialog with the
 * account and, for every type except account, the selected ids. The matching Do method unpacks
 * those arguments, stops early if the command is already cancelled, and calls the B-layer Restore
 * for that type with the command. It then refreshes the center and tree views for the account and
 * finishes the command with a result flag and a message. The class has no fields, so no state is
 * shared between calls.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Privonex.Tracking;
using Privonex.Tracking.model;
using Pro.Common;
using System;
using System.Collections.Generic;

namespace Editor.Application.Command
{
    /// <summary>
    /// Each data type has one launcher and one worker. The EDataType, caption, Do method, B-layer
    /// class and message strings of a pair are matched only by the code of that pair. Adding or
    /// renaming a type therefore means changing all five together, and copying a pair without
    /// updating one of them sends the restore or the tracking label to the wrong type.
    /// </summary>
    public class RestoreCommand
    {
        /// <summary>
        /// Builds the tracking label by appending the type's attached binder data to "Restore", so
        /// each type is logged under its own label while the module code and the 163 value stay
        /// fixed. Every launcher calls this first, before the command is created, so the click is
        /// recorded even when CreateCommand returns null and no dialog opens.
        /// </summary>
        public static void TrackingRestore(EDataType eDataType)
        {
            TrackingManager.Click(EModuleCode.RecycleBin, 163L, "Restore" + eDataType.GetAttachBinderData(), EDepth.Data, "");
        }

        /// <summary>
        /// Launches restoration of a whole account. Unlike every other launcher it takes no id
        /// list, so the dialog gets a one-element array and DoRestoreAccount reads only aArgs[0].
        /// Nothing here checks aAccount for null; it goes straight to CreateCommand.
        /// </summary>
        internal static void RestoreAccount(DBKey aAccount)
        {
            TrackingRestore(EDataType.Account);
            // A null command ends the method quietly, with no dialog and no error, although the
            // tracking call above has already run. NEED_TIME_PROGRESS and the trailing true are
            // the same for every type; only the caption and the bound worker change.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站方案", DoRestoreAccount, ETaskType.NEED_TIME_PROGRESS, true);
            if (sCmd != null)
            {
                // The last constructor flag is true here and false in every other launcher. It is
                // the only setting that sets the account dialog apart from the rest.
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, true);
                // The array order is the contract with DoRestoreAccount, which takes index 0 as
                // the DBKey. Adding an element in front would shift that index and make the cast
                // yield null.
                sTaskView.ShowDialog(new object[] { aAccount });
            }
        }

        /// <summary>
        /// Worker for RestoreAccount. It reaches Complate on each of its paths: cancelled, a true
        /// result, a false result, or an exception. The cancel and exception paths pass null as the
        /// first argument, while the result paths pass true or false, so three kinds of outcome
        /// reach the command.
        /// </summary>
        private static void DoRestoreAccount(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                // Cancellation is checked only here, before any restore work starts. Returning at
                // once skips the B-layer call and the view refresh.
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                // The 'as' cast yields null instead of throwing when aArgs[0] is not a DBKey. That
                // null would then be passed on unchanged to BAccount.Restore and to both display
                // calls.
                DBKey sAccount = aArgs[0] as DBKey;
                // aCmd is passed on to BAccount.Restore. This method reads IsCancel only before
                // the call, so a cancel that arrives during the restore is not seen here.
                Boolean sResult = BAccount.Restore(aCmd, sAccount);

                // The restored plans and groups belong in the tree too, so both views are
                // refreshed, as for every other type. The refresh runs whether Restore returned
                // true or false, so partly restored data still shows. It is skipped on
                // cancellation and on an exception.
                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                // A true result gives the success message. A false result gives the error message
                // but is still a normal completion, not an exception.
                if (sResult)
                {
                    aCmd.Complate(true, null, "还原方案成功", 0);
                }
                else
                {
                    // Nothing is logged on this branch; only exceptions reach the logger, so a
                    // false result leaves no trace in the log.
                    aCmd.Complate(false, null, "还原方案中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the cast, the restore or the refresh lands here. It is logged
                // with the full exception, and the command is completed with null, so the failure
                // is reported through the command instead of propagating out of the worker.
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原方案时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores the selected plans of aAccount. For example, with aSelectUuids holding 5 and 9,
        /// the dialog gets [aAccount, {5, 9}]. DoRestorePlan reads them back at indexes 0 and 1,
        /// and BPlan.Restore receives that same list object.
        /// </summary>
        internal static void RestorePlan(DBKey aAccount, List<Int64> aSelectUuids)
        {
            // Tracking runs before the command is created, so it is recorded even when no command
            // and no dialog follow.
            TrackingRestore(EDataType.Plan);

            // The caption, the worker and the EDataType above must all name the plan type.
            // CreateCommand links only the caption and DoRestorePlan; the tracking label comes
            // separately from the enum.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站计划", DoRestorePlan, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                // From here on, every launcher passes the flags (true, false, false); only the
                // account launcher differs, in the last flag.
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                // An empty or null list is passed through unchanged. Nothing here checks it, so
                // what an empty selection does is left to BPlan.Restore.
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestorePlan. It follows the same steps as DoRestoreAccount, but it also reads
        /// the id list from aArgs[1] and hands it to BPlan.Restore.
        /// </summary>
        private static void DoRestorePlan(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                // If aArgs has fewer than two elements, this indexing throws
                // IndexOutOfRangeException, which the catch turns into the error message. An
                // element of the wrong type gives null instead and is not caught here.
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // Duplicate ids in the selection are not removed here; the list reaches
                // BPlan.Restore exactly as the caller built it.
                Boolean sResult = BPlan.Restore(aCmd, sAccount, sSelectSets);

                // The refresh comes before Complate, keeping the order every worker uses: data
                // first, then the views, then the result.
                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原计划成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原计划中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before the plan error message is set, so the log holds
                // the detail that the message omits.
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原计划时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores the selected groups of aAccount. EDataType.Group picks the tracking label, and
        /// the caption passed below names the group type for CreateCommand.
        /// </summary>
        internal static void RestoreGroup(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Group);

            // A null command means no dialog opens; the selected ids are then simply dropped.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站单元", DoRestoreGroup, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreGroup. BGroup.Restore gets the command, the account and the selected
        /// ids, and its Boolean result picks between the two result messages.
        /// </summary>
        private static void DoRestoreGroup(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                // Reads the same ids the launcher placed at index 1. A null list is passed on as
                // null.
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The views are refreshed after this call whatever it returns. An exception thrown
                // here skips the refresh and goes to the catch.
                Boolean sResult = BGroup.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原单元成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原单元中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                // The first Complate argument is null here, as on cancel, so the caller cannot
                // tell these two outcomes apart by that flag alone; only the message differs.
                aCmd.Complate(null, null, "还原单元时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected ideas. Its caption is also the prefix shared by every creative subtype
        /// caption below, each of which adds the subtype in parentheses.
        /// </summary>
        internal static void RestoreIdea(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Idea);

            // DoRestoreIdea is bound here; the arguments it unpacks come from the array built
            // below, not from this call.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意", DoRestoreIdea, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreIdea. It differs from the other list-based workers only in calling
        /// BIdea.Restore and in its message strings.
        /// </summary>
        private static void DoRestoreIdea(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The restored ideas become visible through the two refresh calls that follow;
                // this call alone does not update the views.
                Boolean sResult = BIdea.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                // Logged and completed with null, so the error never reaches the dialog as an
                // unhandled exception from this worker.
                aCmd.Complate(null, null, "还原创意时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected keywords. With a selection of three ids, all three are passed in one
        /// list, and a single command and dialog cover them together.
        /// </summary>
        internal static void RestoreKeyword(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Keyword);

            // The keyword caption distinguishes this command from the other recycle-bin commands
            // created with the same account.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站关键词", DoRestoreKeyword, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreKeyword. It checks for cancellation, unpacks the account and the ids,
        /// and restores them through BKeyword.
        /// </summary>
        private static void DoRestoreKeyword(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                // The 'as' cast does not copy the list; BKeyword.Restore sees the same object the
                // launcher received.
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // A false result still leads to both refreshes, then to the keyword error message.
                Boolean sResult = BKeyword.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原关键词成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原关键词中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原关键词时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected Android creatives. This is the first of the creative subtypes, which
        /// all share the idea caption prefix but have their own EDataType, worker and B-layer
        /// class.
        /// </summary>
        internal static void RestoreAndroid(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Android);

            // The suffix in the caption is what tells this command apart from the plain idea
            // command.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(android)", DoRestoreAndroid, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreAndroid. It delegates to BAndroid.Restore and reports with the
        /// subtype-suffixed messages.
        /// </summary>
        private static void DoRestoreAndroid(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The account key goes to both the restore and the refreshes, so the views
                // refreshed are those of the same account whose data was restored.
                Boolean sResult = BAndroid.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(android)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(android)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                // The exception text goes to the log only; the command gets the fixed subtype
                // error message.
                aCmd.Complate(null, null, "还原创意(android)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected iOS creatives, following the same launcher steps as the Android one,
        /// with EDataType.Ios for tracking.
        /// </summary>
        internal static void RestoreIos(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Ios);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(ios)", DoRestoreIos, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreIos. If the command is already cancelled, it completes with null and
        /// never calls BIos.
        /// </summary>
        private static void DoRestoreIos(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // BIos.Restore receives the command as well, so any use of the command during the
                // restore happens inside that call.
                Boolean sResult = BIos.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(ios)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(ios)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(ios)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected phone creatives; EDataType.Phone gives the tracking label, and the
        /// phone-suffixed caption names the command.
        /// </summary>
        internal static void RestorePhone(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Phone);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(phone)", DoRestorePhone, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestorePhone. It follows the same cancel check, unpack, restore, refresh and
        /// complete order as the other workers.
        /// </summary>
        private static void DoRestorePhone(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // With an empty list the call still runs, and the views are refreshed afterwards;
                // no shortcut for an empty selection exists here.
                Boolean sResult = BPhone.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(phone)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(phone)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(phone)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected sublink creatives. As elsewhere, the list is handed on as is, without
        /// copying or validation.
        /// </summary>
        internal static void RestoreSublink(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Sublink);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(sublink)", DoRestoreSublink, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSublink. It restores through BSublink and finishes the command on
        /// every path.
        /// </summary>
        private static void DoRestoreSublink(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // Only this line and the message strings differ from the other creative workers;
                // the surrounding steps are identical.
                Boolean sResult = BSublink.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(sublink)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(sublink)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(sublink)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected highlight creatives; EDataType.Highlight is tracked before the command
        /// is requested.
        /// </summary>
        internal static void RestoreHighlight(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.Highlight);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(highlight)", DoRestoreHighlight, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreHighlight. It reads index 0 as the account and index 1 as the ids,
        /// matching the array built by the launcher.
        /// </summary>
        private static void DoRestoreHighlight(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The Boolean result decides only the message and the first Complate argument; the
                // refresh runs either way.
                Boolean sResult = BHighlight.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(highlight)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(highlight)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(highlight)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior css creatives. This starts the senior subtypes, whose captions
        /// and messages add "senior" plus the subtype inside the parentheses.
        /// </summary>
        internal static void RestoreSeniorCss(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorCss);

            // The caption string is matched to DoRestoreSeniorCss only by this call; keep the two
            // in step when renaming.
            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior css)", DoRestoreSeniorCss, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorCss. It restores through BSeniorCss and completes with true,
        /// false or null.
        /// </summary>
        private static void DoRestoreSeniorCss(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // An exception here goes to the catch before the refresh, so the views keep their
                // earlier state.
                Boolean sResult = BSeniorCss.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior css)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior css)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior css)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior Android creatives; it is distinct from plain Android by its
        /// EDataType, caption and BSeniorAndroid worker.
        /// </summary>
        internal static void RestoreSeniorAndroid(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorAndroid);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior android)", DoRestoreSeniorAndroid, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorAndroid. It checks for cancellation only once, at entry.
        /// </summary>
        private static void DoRestoreSeniorAndroid(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // Plain Android and senior Android go to different B-layer classes, so the two
                // recycle-bin lists are restored separately.
                Boolean sResult = BSeniorAndroid.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior android)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior android)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior android)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior image-link creatives; tracking uses EDataType.SeniorImgLink.
        /// </summary>
        internal static void RestoreSeniorImgLink(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorImgLink);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior imglink)", DoRestoreSeniorImgLink, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorImgLink. Both arguments are read by index, so the launcher's
        /// array order must not change.
        /// </summary>
        private static void DoRestoreSeniorImgLink(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The selected ids reach BSeniorImgLink.Restore unchanged, duplicates included.
                Boolean sResult = BSeniorImgLink.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior imglink)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior imglink)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior imglink)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior golden creatives; a null command from CreateCommand leaves the
        /// tracking click as the only effect.
        /// </summary>
        internal static void RestoreSeniorGolden(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorGolden);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior golden)", DoRestoreSeniorGolden, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorGolden. It restores through BSeniorGolden, refreshes both views
        /// and reports with the golden messages.
        /// </summary>
        private static void DoRestoreSeniorGolden(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The account passed here is the same key later used for both refreshes.
                Boolean sResult = BSeniorGolden.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior golden)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior golden)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior golden)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior Android multi creatives, separate from the single senior
        /// Android type by enum, caption and worker.
        /// </summary>
        internal static void RestoreSeniorAndroidMulti(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorAndroidMulti);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior android multi)", DoRestoreSeniorAndroidMulti, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorAndroidMulti. A wrong element type at index 1 yields a null list
        /// rather than an exception.
        /// </summary>
        private static void DoRestoreSeniorAndroidMulti(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // BSeniorAndroidMulti is the only class this worker restores through; the single
                // senior Android items are not touched here.
                Boolean sResult = BSeniorAndroidMulti.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior android multi)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior android multi)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior android multi)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior booth creatives; EDataType.SeniorBooth is tracked first.
        /// </summary>
        internal static void RestoreSeniorBooth(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorBooth);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior booth)", DoRestoreSeniorBooth, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorBooth. It follows the shared pattern: cancel check, unpack,
        /// restore, refresh, complete.
        /// </summary>
        private static void DoRestoreSeniorBooth(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // A false return still refreshes the views before the booth error message is set.
                Boolean sResult = BSeniorBooth.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior booth)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior booth)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior booth)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior banner creatives, passing the account and the selected ids to
        /// the dialog in that order.
        /// </summary>
        internal static void RestoreSeniorBanner(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorBanner);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior banner)", DoRestoreSeniorBanner, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorBanner. Exceptions are logged and turned into the banner error
        /// message.
        /// </summary>
        private static void DoRestoreSeniorBanner(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The command goes along with the ids, as with every B-layer restore in this
                // class.
                Boolean sResult = BSeniorBanner.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior banner)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior banner)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior banner)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior booking creatives; the caption names the booking subtype for
        /// CreateCommand.
        /// </summary>
        internal static void RestoreSeniorBooking(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorBooking);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior booking)", DoRestoreSeniorBooking, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorBooking. The cancel path returns before the account and ids are
        /// even read.
        /// </summary>
        private static void DoRestoreSeniorBooking(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The result of BSeniorBooking.Restore is the only input to the choice between the
                // two completion messages.
                Boolean sResult = BSeniorBooking.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior booking)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior booking)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior booking)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior detail creatives; tracking uses EDataType.SeniorDetail.
        /// </summary>
        internal static void RestoreSeniorDetail(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorDetail);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior detail)", DoRestoreSeniorDetail, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorDetail. It restores through BSeniorDetail and refreshes the
        /// account's center and tree views.
        /// </summary>
        private static void DoRestoreSeniorDetail(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // No null check guards sAccount or sSelectSets before this call; whatever the
                // casts produced is passed on.
                Boolean sResult = BSeniorDetail.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior detail)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior detail)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior detail)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior iOS creatives, separate from plain iOS by enum, caption and
        /// worker.
        /// </summary>
        internal static void RestoreSeniorIos(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorIos);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior ios)", DoRestoreSeniorIos, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorIos. Its messages carry the senior iOS suffix so the result
        /// names the subtype.
        /// </summary>
        private static void DoRestoreSeniorIos(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // Plain iOS items go through BIos instead; this call handles only the senior iOS
                // ones.
                Boolean sResult = BSeniorIos.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior ios)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior ios)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior ios)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior iOS multi creatives; tracking uses EDataType.SeniorIosMulti.
        /// </summary>
        internal static void RestoreSeniorIosMulti(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorIosMulti);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior ios multi)", DoRestoreSeniorIosMulti, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorIosMulti. It follows the same order of steps as every other
        /// list-based worker.
        /// </summary>
        private static void DoRestoreSeniorIosMulti(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The ids restored here are those the launcher put at index 1, unchanged.
                Boolean sResult = BSeniorIosMulti.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior ios multi)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior ios multi)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                aCmd.Complate(null, null, "还原创意(senior ios multi)时发生错误", 0);
            }
        }

        /// <summary>
        /// Restores selected senior hunter creatives, the last type in the class; it uses the same
        /// launcher steps and flags as the other list-based types.
        /// </summary>
        internal static void RestoreSeniorHunter(DBKey aAccount, List<Int64> aSelectUuids)
        {
            TrackingRestore(EDataType.SeniorHunter);

            TaskCommand sCmd = CommandManager.CreateCommand(aAccount, "回收站创意(senior hunter)", DoRestoreSeniorHunter, ETaskType.NEED_TIME_PROGRESS, true);

            if (sCmd != null)
            {
                TaskProgressBar sTaskView = new TaskProgressBar(sCmd, true, false, false);
                sTaskView.ShowDialog(new object[] { aAccount, aSelectUuids });
            }
        }

        /// <summary>
        /// Worker for RestoreSeniorHunter. It restores through BSeniorHunter and ends the command
        /// on every path.
        /// </summary>
        private static void DoRestoreSeniorHunter(TaskCommand aCmd, object[] aArgs)
        {
            try
            {
                if (aCmd.IsCancel)
                {
                    aCmd.Complate(null, null, "已取消", 0);
                    return;
                }

                DBKey sAccount = aArgs[0] as DBKey;
                List<Int64> sSelectSets = aArgs[1] as List<Int64>;

                // The refresh after this call runs whether it returns true or false.
                Boolean sResult = BSeniorHunter.Restore(aCmd, sAccount, sSelectSets);

                MainManager.ToDisplayCenter(sAccount);
                MainManager.ToDisplayTree(sAccount);

                if (sResult)
                {
                    aCmd.Complate(true, null, "还原创意(senior hunter)成功", 0);
                }
                else
                {
                    aCmd.Complate(false, null, "还原创意(senior hunter)中存在错误", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetInstance().Print.Error(ex);
                // Logged and completed with null, like the other workers, so this exception does
                // not escape the worker.
                aCmd.Complate(null, null, "还原创意(senior hunter)时发生错误", 0);
            }
        }
    }
}

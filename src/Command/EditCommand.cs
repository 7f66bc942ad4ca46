/*
 * Runs batch edits on accounts, plans, groups, ideas, keywords and a series of content types, one
 * column at a time. Each public *_Edit method records a tracking click, asks CommandManager for a
 * TaskCommand bound to a matching private *_DoWork method and, when it gets one, opens a
 * TaskProgressBar dialog carrying the key, the selection, the column name and the new value. The
 * worker first checks for cancellation, then unpacks those values by position. It picks one
 * business-layer call by comparing the column name, refreshes the centre grid and the tree through
 * MainManager, and finishes the command with true, false or null plus a resource message. Nothing
 * is kept between calls; every value a worker needs travels in its parameter array.
 */
#region using...

using System;
using System.Collections.Generic;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Util;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.Domain.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Resx;
using Pro.Common;
using Privonex.Tracking;
using Privonex.Tracking.model;
#endregion

namespace Editor.Application.Command
{
    /// <summary>
    /// A static holder with no fields, so two edits started in turn share nothing here. Each
    /// entry/worker pair is matched only through the aWorkEvent delegate given to CreateCommand.
    /// </summary>
    public class EditCommand
    {
        /// <summary>
        /// 埋点-投放编辑>批量操作事件埋点
        /// </summary>
        public static void TrackingEdit(EDataType eDataType)
        {
            // Sends one click record per batch-edit launch under module code 投放编辑. The label is
            // the fixed prefix "批量操作-" joined to the text GetAttachBinderData returns for the
            // given EDataType, so the data type is the only thing that changes between launches.
            // The numeric argument is passed through as is.
            TrackingManager.Click(EModuleCode.投放编辑, 164, "批量操作-" + eDataType.GetAttachBinderData(), EDepth.L0);
        }

        /// <summary>
        /// 修改账户
        /// </summary>
        public static void Account_Edit(DBKey aKey, string aColumn, object aValue)
        {
            // Tracking runs before the command is created, so a launch that CreateCommand turns
            // down with null is still counted.
            TrackingEdit(EDataType.账户);

            // The resource text is the task title and Account_Edit_DoWork is the worker. The task
            // type is ETaskType.修改类型 with aIsShowNoChange true, the same pair every entry in this
            // class passes.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, Resx_Command.Account_Edit,
                aWorkEvent: Account_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command means no dialog opens and the worker never runs; the caller gets no
            // other signal, since the method returns void.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Unlike every other entry here, no selection list is passed: Account_Edit_DoWork
                // reads key, column and value at indexes 0, 1 and 2. Keep this argument order in
                // step with those indexes.
                view.ShowDialog(aKey, aColumn, aValue);
            }
        }
        /// <summary>
        /// Applies one account column change through a BAccount method. Both the normal path and
        /// the catch path end in a Complate call that carries the outcome back to the TaskCommand.
        /// </summary>
        private static void Account_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancellation is checked once, before any parameter is read, so a cancelled task
                // touches neither BAccount nor the displays. A cancel raised after this check is
                // not seen by this method. The result argument is null here, as on the exception
                // path, rather than true or false.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }

                // The as operator leaves aKey null when slot 0 is not a DBKey, and that null is
                // passed on unchecked. The direct casts that follow throw InvalidCastException on
                // a mismatch instead, and the catch reports it.
                DBKey aKey = inParameters[0] as DBKey;
                string aColumn = (string)inParameters[1];
                object aValue = inParameters[2];

                // Starts false, so a column name that matches none of the three branches makes no
                // edit. The displays are still refreshed and the task then completes as a failure.
                bool result = false;
                // String == compares ordinally and is case-sensitive, so aColumn must carry
                // exactly the DBColumnName.MAccount constant text. A near match, such as one with
                // different casing, falls through every branch.
                if (aColumn == DBColumnName.MAccount.Budget)
                {
                    // This is an unboxing cast, so the value must be a boxed double. A boxed 100.0
                    // works, but a boxed int 100 or a decimal 100m throws InvalidCastException and
                    // ends in the exception completion.
                    double aBudget = (double)aValue;
                    result = BAccount.EditBudget(aTaskCommand, aKey, aBudget);
                }
                else if (aColumn == DBColumnName.MAccount.ExcludeIp)
                {
                    // The excluded-IP value arrives as one string and is handed to
                    // BAccount.EditExcludeIps unchanged; nothing here splits or checks it.
                    string aExcludeIps = (string)aValue;
                    result = BAccount.EditExcludeIps(aTaskCommand, aKey, aExcludeIps);
                }
                else if (aColumn == DBColumnName.MAccount.ProvinceId)
                {
                    // The ProvinceId column carries a region string, which goes to EditRegions as
                    // is.
                    string aRegions = (string)aValue;
                    result = BAccount.EditRegions(aTaskCommand, aKey, aRegions);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(aKey);
                // Both refresh calls run on every path that is neither cancelled nor throwing,
                // including an unmatched column or a false result. They also run before Complate,
                // so the refresh is requested before the task reports its outcome.
                MainManager.ToDisplayTree(aKey);

                // The result reflects only the one BAccount call chosen above: true completes with
                // Command_DoSuc and false with Command_DoFail.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                // An exception from a cast, from BAccount or from a refresh is logged and turned
                // into a completion with a null result and Command_DoException. The worker does
                // not rethrow.
                Logerror.Print.Error(ex);
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改订单
        /// </summary>
        public static void Plan_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a plan-level (订单) batch edit before the command exists, so refused launches
            // are counted too.
            TrackingEdit(EDataType.订单);

            // string.Format gets no format arguments here, so the resource text is used after
            // brace-escape handling and must not hold a placeholder such as {0}, which would throw
            // FormatException. Plan_Edit_DoWork is the bound worker.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Plan_Edit),
                aWorkEvent: Plan_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // As with accounts, a null command leaves the dialog unopened and the selection
            // untouched.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // The four values go in this order: key, selected uuid list, column, value.
                // Plan_Edit_DoWork reads them back at indexes 0 to 3.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Applies one column change by passing the whole selected uuid list to a single BPlan
        /// call. It reports one outcome for the batch, not one per plan.
        /// </summary>
        private static void Plan_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Exits before unpacking when cancelled, so neither BPlan nor MainManager is
                // called.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // The key and the selection both use as, so a wrong element type yields null,
                // which is passed to BPlan unchecked. An empty selection list is also passed on as
                // is.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                // Stays false for any column outside the nine names handled by the eight branches
                // below. That gives a refresh followed by a failure completion.
                bool result = false;
                if (aColumn == DBColumnName.MPlan.Budget)
                {
                    // The plan budget must be a boxed double: a boxed 50.0 reaches
                    // BPlan.EditBudget, while a boxed int 50 throws and is reported through the
                    // catch.
                    double aBudget = (double)aValue;
                    result = BPlan.EditBudget(aTaskCommand, key, aSelectedUuid, aBudget);
                }
                else if (aColumn == DBColumnName.MPlan.Name)
                {
                    // One name string is sent with the whole selection; nothing here builds a
                    // separate name per plan.
                    string aPlanName = (string)aValue;
                    result = BPlan.EditName(aTaskCommand, key, aSelectedUuid, aPlanName);
                }
                else if (aColumn == DBColumnName.MPlan.NegativeWord || aColumn == DBColumnName.MPlan.ExactNegativeWord)
                {
                    // NegativeWord and ExactNegativeWord share this branch, and the column name is
                    // not passed on. Any difference between the two has to come from the
                    // NegativeWordModel itself. A value of another type throws
                    // InvalidCastException.
                    NegativeWordModel negativeWordModel = (NegativeWordModel)aValue;
                    result = BPlan.EditNegativeWord(aTaskCommand, key, aSelectedUuid, negativeWordModel);
                }
                else if (aColumn == DBColumnName.MPlan.Pause)
                {
                    // Casting to the EPause enum unboxes the value; a boxed value of an unrelated
                    // type throws InvalidCastException.
                    EPause aPause = (EPause)aValue;
                    result = BPlan.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.MPlan.ShowProb)
                {
                    // ShowProb uses its own enum, EShowProb, and follows the same unboxing rule as
                    // the Pause branch.
                    EShowProb aShowPro = (EShowProb)aValue;
                    result = BPlan.EditShowProb(aTaskCommand, key, aSelectedUuid, aShowPro);
                }
                else if (aColumn == DBColumnName.MPlan.ProvinceId)
                {
                    // The region string is handled as in the account worker, but applied together
                    // with the selection list.
                    string aRegions = (string)aValue;
                    result = BPlan.EditRegions(aTaskCommand, key, aSelectedUuid, aRegions);
                }
                else if (aColumn == DBColumnName.MPlan.ExcludeIp)
                {
                    // The excluded-IP string goes to BPlan.EditExcludeIps with the selection,
                    // unchanged.
                    string aExcludeIps = (string)aValue;
                    result = BPlan.EditExcludeIps(aTaskCommand, key, aSelectedUuid, aExcludeIps);
                }
                else if (aColumn == DBColumnName.MPlan.Schedule)
                {
                    // The schedule value is a string held in a variable named aExcludeIps; it is
                    // passed unchanged to BPlan.EditSchedule.
                    string aExcludeIps = (string)aValue;
                    result = BPlan.EditSchedule(aTaskCommand, key, aSelectedUuid, aExcludeIps);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // The same key drives both refreshes whichever branch ran, or when none ran.
                MainManager.ToDisplayTree(key);

                // There is exactly one BPlan call per run, so its boolean alone decides between
                // Command_DoSuc and Command_DoFail.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // A null result with Command_DoException, the same form as every other worker's
                // catch block.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改单元
        /// </summary>
        public static void Group_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a group-level (单元) batch edit.
            TrackingEdit(EDataType.单元);

            // The title comes from Resx_Command.Group_Edit under the same no-argument
            // string.Format rule as the plan entry.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Group_Edit),
                aWorkEvent: Group_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // No command means no progress dialog and no group edit.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Same four-slot order as the plan entry, read back by Group_Edit_DoWork at
                // indexes 0 to 3.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Routes one of seven group column names to a BGroup method and passes it the whole
        /// selection.
        /// </summary>
        private static void Group_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled before unpacking: the result is null and there is no refresh.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A key or list of the wrong type becomes null through as and is not checked
                // before the BGroup call.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                // A column with no branch leaves this false, which gives a refresh and then a
                // failure completion.
                bool result = false;
                if (aColumn == DBColumnName.MGroup.Price)
                {
                    // Here the double column is Price rather than Budget. A boxed 1.5 reaches
                    // BGroup.EditPrice, while a boxed decimal 1.5m throws InvalidCastException.
                    double aPrice = (double)aValue;
                    result = BGroup.EditPrice(aTaskCommand, key, aSelectedUuid, aPrice);
                }
                else if (aColumn == DBColumnName.MGroup.Name)
                {
                    // One group name string is applied with the whole selection.
                    string aGroupName = (string)aValue;
                    result = BGroup.EditName(aTaskCommand, key, aSelectedUuid, aGroupName);
                }
                else if (aColumn == DBColumnName.MGroup.NegativeWord || aColumn == DBColumnName.MGroup.ExactNegativeWord)
                {
                    // As at plan level, both negative-word columns share one call, and only the
                    // NegativeWordModel reaches BGroup.
                    NegativeWordModel negativeWordModel = (NegativeWordModel)aValue;
                    result = BGroup.EditNegativeWord(aTaskCommand, key, aSelectedUuid, negativeWordModel);
                }
                else if (aColumn == DBColumnName.MGroup.Pause)
                {
                    // Unboxes to EPause; a value of an unrelated type throws and ends in the
                    // exception completion.
                    EPause aPause = (EPause)aValue;
                    result = BGroup.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.MGroup.AdPlatformOs)
                {
                    // The AdPlatformOs column, cast to EAdPlatformOS, is handled only by this
                    // group worker in this class.
                    EAdPlatformOS aAdPlatformOs = (EAdPlatformOS)aValue;
                    result = BGroup.EditAdPlatformOS(aTaskCommand, key, aSelectedUuid, aAdPlatformOs);
                }
                else if (aColumn == DBColumnName.MGroup.Ratio)
                {
                    // Ratio expects a PriceRatioEditModel; a value of any other type throws
                    // InvalidCastException here.
                    PriceRatioEditModel priceRatioEditModel = (PriceRatioEditModel)aValue;
                    result = BGroup.EditRatio(aTaskCommand, key, aSelectedUuid, priceRatioEditModel);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // The refresh follows whatever BGroup returned, so the grid and tree are redrawn
                // even after a false result.
                MainManager.ToDisplayTree(key);

                // The single BGroup boolean chooses the success or failure message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions from casts, from BGroup or from the refresh all end here with a null
                // result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改创意
        /// </summary>
        public static void Idea_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts an idea-level (创意) batch edit.
            TrackingEdit(EDataType.创意);

            // The title is Resx_Command.Idea_Edit, passed through string.Format with no arguments.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Idea_Edit),
                aWorkEvent: Idea_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // Returns quietly when CreateCommand gives null.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // key, selection, column, value: the order Idea_Edit_DoWork unpacks.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Handles five idea columns. Every branch except Pause casts the value to string before
        /// passing it to BIdea.
        /// </summary>
        private static void Idea_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancellation is seen only before the work starts.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // As in the other list-based workers, a wrong-typed key or selection becomes null
                // and reaches BIdea unchecked.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                // Unmatched columns leave false, giving a failure completion after the refresh.
                bool result = false;
                if (aColumn == DBColumnName.MIdea.Title)
                {
                    // The title string is passed unchanged; a non-string value throws
                    // InvalidCastException.
                    string aTitle = (string)aValue;
                    result = BIdea.EditTitle(aTaskCommand, key, aSelectedUuid, aTitle);
                }
                else if (aColumn == DBColumnName.MIdea.Description1)
                {
                    // Description1 maps to BIdea.EditDesc1.
                    string aDesc = (string)aValue;
                    result = BIdea.EditDesc1(aTaskCommand, key, aSelectedUuid, aDesc);
                }
                else if (aColumn == DBColumnName.MIdea.Url)
                {
                    // Url and ShowUrl below are separate columns: Url goes to EditVisitUrl and
                    // ShowUrl to EditShowUrl.
                    string aVisitUrl = (string)aValue;
                    result = BIdea.EditVisitUrl(aTaskCommand, key, aSelectedUuid, aVisitUrl);
                }
                else if (aColumn == DBColumnName.MIdea.ShowUrl)
                {
                    string aShowurl = (string)aValue;
                    result = BIdea.EditShowUrl(aTaskCommand, key, aSelectedUuid, aShowurl);
                }
                else if (aColumn == DBColumnName.MIdea.Pause)
                {
                    // Pause unboxes to EPause, as in every worker in this class.
                    EPause aPause = (EPause)aValue;
                    result = BIdea.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh runs before Complate whatever the result.
                MainManager.ToDisplayTree(key);

                // true gives Command_DoSuc and false gives Command_DoFail.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Logged exceptions complete with a null result rather than false.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改关键词
        /// </summary>
        public static void Keyword_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a keyword-level (关键词) batch edit.
            TrackingEdit(EDataType.关键词);

            // The title is Resx_Command.Keyword_Edit; the worker is Keyword_Edit_DoWork.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Keyword_Edit),
                aWorkEvent: Keyword_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command opens no dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // The four positional values Keyword_Edit_DoWork expects.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Routes five keyword columns to BKeyword methods, each given the full selection.
        /// </summary>
        private static void Keyword_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Early cancel exit, before any BKeyword call or refresh.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A mistyped key or list becomes null through as.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                // Stays false for any column other than the five below.
                bool result = false;
                if (aColumn == DBColumnName.MKeyword.MatchType)
                {
                    // MatchType unboxes to EMatchType; a value of an unrelated type throws and is
                    // reported through the catch.
                    EMatchType aMatchType = (EMatchType)aValue;
                    result = BKeyword.EditMatchType(aTaskCommand, key, aSelectedUuid, aMatchType);
                }
                else if (aColumn == DBColumnName.MKeyword.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BKeyword.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.MKeyword.Url)
                {
                    // The keyword Url column goes to EditVisitUrl, the same method name the idea
                    // worker uses for its Url column.
                    string aVisitUrl = (string)aValue;
                    result = BKeyword.EditVisitUrl(aTaskCommand, key, aSelectedUuid, aVisitUrl);
                }
                else if (aColumn == DBColumnName.MKeyword.Price)
                {
                    // The keyword price must be a boxed double; for example, a boxed int 2 throws
                    // where 2.0 would not.
                    double aPrice = (double)aValue;
                    result = BKeyword.EditPrice(aTaskCommand, key, aSelectedUuid, aPrice);
                }
                else if (aColumn == DBColumnName.MKeyword.Word)
                {
                    // The new word text is applied with the whole selection in one call.
                    string aWord = (string)aValue;
                    result = BKeyword.EditWord(aTaskCommand, key, aSelectedUuid, aWord);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both views refresh even when no branch matched.
                MainManager.ToDisplayTree(key);

                // One BKeyword result picks the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // A null result marks the exception outcome, as in the other workers.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        #region 手机助手


        /// <summary>
        /// 修改安卓
        /// </summary>
        public static void Android_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts an Android (安卓) content edit.
            TrackingEdit(EDataType.安卓);

            // The title is Resx_Command.Android_Edit; SeniorAndroid_Edit later reuses this same
            // title.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Android_Edit),
                aWorkEvent: Android_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // Nothing opens without a command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Same four-slot order, read by Android_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Has two routes: a pause change, or a content replacement with an MAndroid model. Any
        /// other column gives a failure completion after the refresh.
        /// </summary>
        private static void Android_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Checked once, before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // Slots 0 to 3 hold key, selection, column and value, as in the plan worker.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // Pause is matched against the type-specific DBColumnName.MAndroid.Pause. Content,
                // below, is the shared DBColumnName.Content constant that every content worker in
                // this class compares against.
                if (aColumn == DBColumnName.MAndroid.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BAndroid.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // Content uses as instead of a direct cast, so a value that is not an MAndroid
                    // reaches BAndroid.EditContent as null instead of throwing.
                    MAndroid model = aValue as MAndroid;
                    result = BAndroid.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh precedes the completion call here too.
                MainManager.ToDisplayTree(key);

                // The BAndroid boolean picks Command_DoSuc or Command_DoFail.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions end with a null result and Command_DoException.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改IOS
        /// </summary>
        public static void Ios_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts an iOS (苹果) content edit.
            TrackingEdit(EDataType.苹果);

            // The title is Resx_Command.Ios_Edit, also used by SeniorIos_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Ios_Edit),
                aWorkEvent: Ios_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // No command, no dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Passed in the order Ios_Edit_DoWork unpacks.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or whole-content edits for iOS rows through BIos.
        /// </summary>
        private static void Ios_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled tasks stop here, with a null result.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // The key and selection fall back to null on a type mismatch.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // Type-specific Pause column first, then the shared Content column.
                if (aColumn == DBColumnName.MIos.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BIos.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MIos becomes null through as and is still sent to
                    // BIos.EditContent.
                    MIos model = aValue as MIos;
                    result = BIos.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }


                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // The refresh is unconditional once the branches finish.
                MainManager.ToDisplayTree(key);

                // Success or failure follows the one BIos call.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Any exception from the casts, from BIos or from the refresh completes with a
                // null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改手机助手 
        /// </summary>
        public static void Phone_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a phone-assistant (手机助手) content edit.
            TrackingEdit(EDataType.手机助手);

            // The title is Resx_Command.Phone_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Phone_Edit),
                aWorkEvent: Phone_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command skips the dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four positional values for Phone_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Handles BPhone pause and content edits; any other column gives a failure completion.
        /// </summary>
        private static void Phone_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancellation exits before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A key or list of the wrong type arrives as null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MPhone.Pause is checked before the shared Content column.
                if (aColumn == DBColumnName.MPhone.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BPhone.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MPhone value reaches BPhone.EditContent as null.
                    MPhone model = aValue as MPhone;
                    result = BPhone.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both displays refresh before the outcome is reported.
                MainManager.ToDisplayTree(key);

                // The single BPhone result picks the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exception path: a null result with Command_DoException.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改子链
        /// </summary>
        public static void Sublink_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a sub-link (子链) content edit.
            TrackingEdit(EDataType.子链);

            // The title is Resx_Command.Sublink_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Sublink_Edit),
                aWorkEvent: Sublink_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // Returns without a dialog on a null command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // The argument order Sublink_Edit_DoWork reads by index.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or content edits for sub-links through BSublink.
        /// </summary>
        private static void Sublink_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Stops before unpacking when cancelled.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // as yields null for a wrong-typed key or selection.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // The type-specific pause column, then the shared Content column.
                if (aColumn == DBColumnName.MSublink.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSublink.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSublink becomes null and is still passed on.
                    MSublink model = aValue as MSublink;
                    result = BSublink.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                    //修改后刷新左侧树和右侧表格
                    MainManager.ToDisplayCenter(key);
                // The refresh runs whatever the branch outcome.
                MainManager.ToDisplayTree(key);

                // The BSublink boolean selects the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions complete with a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改半字
        /// </summary>
        public static void Highlight_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 半字 content edit.
            TrackingEdit(EDataType.半字);

            // The title is Resx_Command.Highlight_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Highlight_Edit),
                aWorkEvent: Highlight_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // No dialog without a command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four slots for Highlight_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Routes a pause change or an MHighlight content replacement to BHighlight.
        /// </summary>
        private static void Highlight_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // One cancel check, before any work.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A mismatched key or list becomes null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // Compared against DBColumnName.MHighlight.Pause, then the shared Content
                // constant.
                if (aColumn == DBColumnName.MHighlight.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BHighlight.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MHighlight value becomes null through as.
                    MHighlight model = aValue as MHighlight;
                    result = BHighlight.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh happens before Complate.
                MainManager.ToDisplayTree(key);

                // The outcome depends on the one BHighlight call.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // The exception path reports a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级CSS
        /// </summary>
        public static void SeniorCss_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级CSS content edit.
            TrackingEdit(EDataType.高级CSS);

            // The title is Resx_Command.Css_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Css_Edit),
                aWorkEvent: SeniorCss_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // Nothing runs on a null command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Positional order for SeniorCss_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorCss content edits through BSeniorCss.
        /// </summary>
        private static void SeniorCss_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A wrong-typed key or list becomes null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // The MSeniorCss-specific pause column is checked before the shared Content
                // column.
                if (aColumn == DBColumnName.MSeniorCss.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorCss.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorCss is passed on as null.
                    MSeniorCss model = aValue as MSeniorCss;
                    result = BSeniorCss.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both views refresh whatever the result.
                MainManager.ToDisplayTree(key);

                // The BSeniorCss result picks the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions end with a null result and Command_DoException.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级安卓
        /// </summary>
        public static void SeniorAndroid_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Tracked as 高级安卓, distinct from the plain Android edit, although the task title below
            // is the same.
            TrackingEdit(EDataType.高级安卓);

            // Reuses Resx_Command.Android_Edit, the title Android_Edit shows, so the progress
            // dialog text alone does not tell the two apart.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Android_Edit),
                aWorkEvent: SeniorAndroid_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command skips the dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four slots for SeniorAndroid_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorAndroid content edits through BSeniorAndroid.
        /// </summary>
        private static void SeniorAndroid_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Early cancel exit.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // Type mismatches on the key or list give null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MSeniorAndroid.Pause, then the shared Content constant.
                if (aColumn == DBColumnName.MSeniorAndroid.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorAndroid.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorAndroid is passed as null.
                    MSeniorAndroid model = aValue as MSeniorAndroid;
                    result = BSeniorAndroid.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh precedes the completion.
                MainManager.ToDisplayTree(key);

                // One BSeniorAndroid boolean decides the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exception completion with a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级图片
        /// </summary>
        public static void SeniorImgLink_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级图片 content edit.
            TrackingEdit(EDataType.高级图片);

            // The title is Resx_Command.Picture_Edit, the same text SeniorBanner_Edit uses.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Picture_Edit),
                aWorkEvent: SeniorImgLink_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // No command, no dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Positional order for SeniorImgLink_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorImgLink content edits through BSeniorImgLink.
        /// </summary>
        private static void SeniorImgLink_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled before any work.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A wrong-typed key or list becomes null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // Type-specific pause column first, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorImgLink.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorImgLink.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MSeniorImgLink value arrives as null.
                    MSeniorImgLink model = aValue as MSeniorImgLink;
                    result = BSeniorImgLink.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // The refresh is unconditional after the branches.
                MainManager.ToDisplayTree(key);

                // The single BSeniorImgLink result chooses the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // The exception path reports a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级黄金推荐
        /// </summary>
        public static void SeniorGolden_Edit(DBKey aKey, List<long> aSelectedUuid,
            string aColumn, object aValue)
        {
            // Counts a 高级黄金 content edit.
            TrackingEdit(EDataType.高级黄金);

            // The title is Resx_Command.Golden_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Golden_Edit),
                aWorkEvent: SeniorGolden_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command leaves everything untouched.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // The four values SeniorGolden_Edit_DoWork reads by index.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorGolden content edits through BSeniorGolden, with the same flow as the
        /// other content workers.
        /// </summary>
        private static void SeniorGolden_Edit_DoWork(TaskCommand aTaskCommand,
            object[] inParameters)
        {
            try
            {
                // One cancellation check, before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // The key and list become null on a type mismatch.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MSeniorGolden.Pause, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorGolden.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorGolden.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorGolden is passed to BSeniorGolden as null.
                    MSeniorGolden model = aValue as MSeniorGolden;
                    result = BSeniorGolden.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both displays refresh before the outcome.
                MainManager.ToDisplayTree(key);

                // The BSeniorGolden boolean picks the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions complete with a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级多应用
        /// </summary>
        public static void SeniorAndroidMulti_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级多应用 content edit.
            TrackingEdit(EDataType.高级多应用);

            // The title is Resx_Command.MultiApp_Edit, shared with SeniorIosMulti_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.MultiApp_Edit),
                aWorkEvent: SeniorAndroidMulti_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command opens nothing.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four slots for SeniorAndroidMulti_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorAndroidMulti content edits through BSeniorAndroidMulti.
        /// </summary>
        private static void SeniorAndroidMulti_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Exits before unpacking when cancelled.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // Mismatched types give a null key or list.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // The type-specific pause column, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorAndroidMulti.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorAndroidMulti.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MSeniorAndroidMulti value becomes null.
                    MSeniorAndroidMulti model = aValue as MSeniorAndroidMulti;
                    result = BSeniorAndroidMulti.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // The refresh runs regardless of the result.
                MainManager.ToDisplayTree(key);

                // The result of the one BSeniorAndroidMulti call decides the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // The exception path reports a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级升级属性
        /// </summary>
        public static void SeniorBooth_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级升级属性 content edit.
            TrackingEdit(EDataType.高级升级属性);

            // The title is Resx_Command.Booth_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Booth_Edit),
                aWorkEvent: SeniorBooth_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // No dialog without a command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Positional order for SeniorBooth_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorBooth content edits through BSeniorBooth.
        /// </summary>
        private static void SeniorBooth_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A wrong-typed key or list becomes null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MSeniorBooth.Pause, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorBooth.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorBooth.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorBooth is passed as null.
                    MSeniorBooth model = aValue as MSeniorBooth;
                    result = BSeniorBooth.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh before completion.
                MainManager.ToDisplayTree(key);

                // The BSeniorBooth result picks the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions end with a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级通栏
        /// </summary>
        public static void SeniorBanner_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级通栏 content edit.
            TrackingEdit(EDataType.高级通栏);

            // The title is Resx_Command.Picture_Edit, the same as the SeniorImgLink entry.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Picture_Edit),
                aWorkEvent: SeniorBanner_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command skips everything.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four slots for SeniorBanner_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorBanner content edits through BSeniorBanner.
        /// </summary>
        private static void SeniorBanner_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // One cancel check, before any work.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // The key and list fall back to null on a mismatch.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // The type-specific pause column, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorBanner.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorBanner.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MSeniorBanner value is passed on as null.
                    MSeniorBanner model = aValue as MSeniorBanner;
                    result = BSeniorBanner.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both views refresh whatever the branch outcome.
                MainManager.ToDisplayTree(key);

                // One BSeniorBanner boolean chooses the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // The exception path gives a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级预约
        /// </summary>
        public static void SeniorBooking_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级预约 content edit.
            TrackingEdit(EDataType.高级预约);

            // The title is Resx_Command.Booking_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Booking_Edit),
                aWorkEvent: SeniorBooking_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // Returns without a dialog on a null command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Argument order for SeniorBooking_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorBooking content edits through BSeniorBooking.
        /// </summary>
        private static void SeniorBooking_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled tasks stop before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // Type mismatches give a null key or list.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MSeniorBooking.Pause, then the shared Content constant.
                if (aColumn == DBColumnName.MSeniorBooking.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorBooking.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorBooking arrives as null.
                    MSeniorBooking model = aValue as MSeniorBooking;
                    result = BSeniorBooking.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh precedes Complate.
                MainManager.ToDisplayTree(key);

                // The BSeniorBooking boolean decides the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions complete with a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级卡片
        /// </summary>
        public static void SeniorDetail_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级卡片 content edit.
            TrackingEdit(EDataType.高级卡片);

            // The title is Resx_Command.Detail_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Detail_Edit),
                aWorkEvent: SeniorDetail_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // No command, no dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four slots for SeniorDetail_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorDetail content edits through BSeniorDetail.
        /// </summary>
        private static void SeniorDetail_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Exits early when cancelled.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A mismatched key or list becomes null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // The type-specific pause column, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorDetail.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorDetail.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MSeniorDetail value becomes null.
                    MSeniorDetail model = aValue as MSeniorDetail;
                    result = BSeniorDetail.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // The refresh is unconditional after the branches.
                MainManager.ToDisplayTree(key);

                // One BSeniorDetail result picks the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // The exception path reports a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级IOS
        /// </summary>
        public static void SeniorIos_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Tracked as 高级IOS, apart from the plain iOS edit, though the title below is shared.
            TrackingEdit(EDataType.高级IOS);

            // Reuses Resx_Command.Ios_Edit, the same title Ios_Edit shows.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Ios_Edit),
                aWorkEvent: SeniorIos_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command opens no dialog.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Positional order for SeniorIos_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorIos content edits through BSeniorIos.
        /// </summary>
        private static void SeniorIos_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled before unpacking.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A wrong-typed key or list becomes null.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MSeniorIos.Pause, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorIos.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorIos.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorIos is passed as null.
                    MSeniorIos model = aValue as MSeniorIos;
                    result = BSeniorIos.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both displays refresh before the outcome.
                MainManager.ToDisplayTree(key);

                // The BSeniorIos result chooses the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Exceptions end with a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        /// <summary>
        /// 修改高级IOS多应用
        /// </summary>
        public static void SeniorIosMulti_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Counts a 高级IOS多应用 content edit.
            TrackingEdit(EDataType.高级IOS多应用);

            // Uses Resx_Command.MultiApp_Edit, the same title as SeniorAndroidMulti_Edit.
            TaskCommand taskCommand = CommandManager.CreateCommand(
               aKey, string.Format(Resx_Command.MultiApp_Edit),
               aWorkEvent: SeniorIosMulti_Edit_DoWork,
               aTaskType: ETaskType.修改类型,
               aIsShowNoChange: true);

            // Nothing opens on a null command.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // Four slots for SeniorIosMulti_Edit_DoWork.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorIosMulti content edits through BSeniorIosMulti.
        /// </summary>
        private static void SeniorIosMulti_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // One cancel check, before any work.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // Type mismatches give a null key or list.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // The type-specific pause column, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorIosMulti.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorIosMulti.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A non-MSeniorIosMulti value is passed on as null.
                    MSeniorIosMulti model = aValue as MSeniorIosMulti;
                    result = BSeniorIosMulti.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Refresh runs whatever the result.
                MainManager.ToDisplayTree(key);

                // The single BSeniorIosMulti call decides the message.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // The exception path gives a null result.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        #endregion

        #region 猎手

        /// <summary>
        /// 修改猎手
        /// </summary>
        public static void SeniorHunter_Edit(DBKey aKey, List<long> aSelectedUuid, string aColumn, object aValue)
        {
            // Tracked under EDataType.猎手, although the methods here carry the Senior prefix.
            TrackingEdit(EDataType.猎手);

            // The title is Resx_Command.Hunter_Edit; the worker is SeniorHunter_Edit_DoWork.
            TaskCommand taskCommand = CommandManager.CreateCommand(
                aKey, string.Format(Resx_Command.Hunter_Edit),
                aWorkEvent: SeniorHunter_Edit_DoWork,
                aTaskType: ETaskType.修改类型,
                aIsShowNoChange: true);

            // A null command leaves everything untouched.
            if (taskCommand != null)
            {
                TaskProgressBar view = new TaskProgressBar(taskCommand);
                // The four positional values SeniorHunter_Edit_DoWork reads.
                view.ShowDialog(aKey, aSelectedUuid, aColumn, aValue);
            }
        }
        /// <summary>
        /// Pause or MSeniorHunter content edits through BSeniorHunter, with the same flow as the
        /// other content workers.
        /// </summary>
        private static void SeniorHunter_Edit_DoWork(TaskCommand aTaskCommand, object[] inParameters)
        {
            try
            {
                // Cancelled before unpacking; the result is null.
                if (aTaskCommand.IsCancel)
                {
                    aTaskCommand.Complate(null, null, Resx_Command.TaskState_Cancel);
                    return;
                }
                // A wrong-typed key or list becomes null through as.
                DBKey key = inParameters[0] as DBKey;
                List<long> aSelectedUuid = inParameters[1] as List<long>;
                string aColumn = (string)inParameters[2];
                object aValue = inParameters[3];

                bool result = false;
                // DBColumnName.MSeniorHunter.Pause, then the shared Content column.
                if (aColumn == DBColumnName.MSeniorHunter.Pause)
                {
                    EPause aPause = (EPause)aValue;
                    result = BSeniorHunter.EditPause(aTaskCommand, key, aSelectedUuid, aPause);
                }
                else if (aColumn == DBColumnName.Content)
                {
                    // A value that is not an MSeniorHunter is passed to BSeniorHunter as null.
                    MSeniorHunter model = aValue as MSeniorHunter;
                    result = BSeniorHunter.EditContent(aTaskCommand, key, aSelectedUuid, model);
                }

                //修改后刷新左侧树和右侧表格
                MainManager.ToDisplayCenter(key);
                // Both displays refresh before Complate, even after a false result.
                MainManager.ToDisplayTree(key);

                // The one BSeniorHunter boolean picks Command_DoSuc or Command_DoFail.
                if (result)
                {
                    aTaskCommand.Complate(true, null, string.Format(Resx_Command.Command_DoSuc));
                }
                else
                {
                    aTaskCommand.Complate(false, null, string.Format(Resx_Command.Command_DoFail));
                }
            }
            catch (Exception ex)
            {
                Logerror.Print.Error(ex);
                // Any exception is logged and completes with a null result and
                // Command_DoException.
                aTaskCommand.Complate(null, null, Resx_Command.Command_DoException);
            }
        }

        #endregion
    }
}

/*
 * Runs batch word replace, insert and delete edits on selected items under a parent key, each
 * through a launcher and a background work method. A launcher records a tracking entry for its
 * data type and asks the command manager for a batch task bound to its work method. If a task
 * comes back, the launcher opens a progress dialog with the parent key, the selected uuid list and
 * the edit model. The work method reads those same three values from args in that order, passes
 * them to a business-layer edit routine, refreshes the center and tree displays for the parent
 * key, and reports through task.Complate. Completion is true for a successful edit, false for a
 * failed one, and null for cancellation or an exception; only a successful result goes on to the
 * check manager.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Application.Messaging;
using Editor.Application.Runtime;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Editor.Application.Command
{
    /// <summary>
    /// 词语编辑命令
    /// </summary>
    public partial class WordEditCommand
    {
        /// <summary>
        /// 关键词批量删词
        /// </summary>
        private static void WordDeleteKeywordWork(Domain.Common.TaskCommand task, object[] args)
        {
            // The numbered value given to RuningManage.Track gates the whole body. When Track
            // returns false, the method returns without calling Complate, so the task gets no
            // completion from here.
            if (RuningManage.Track(3880))
            {
                try
                {
                    // Cancellation is checked once, before args is read and before any edit
                    // starts. A cancel that arrives later is left to the business call, which
                    // receives task.
                    if (task.IsCancel)
                    {
                        // A null first argument is neither success nor failure. It is the same
                        // value the catch block reports after an exception.
                        task.Complate(null, null, RuningManage.constHalp(95452), 0);
                        return;
                    }

                    // args holds what the launcher passed to ShowDialog, in order: parent key,
                    // selected uuid list, edit model. An as cast gives null for an element of
                    // another type instead of throwing. An args array shorter than three throws
                    // IndexOutOfRangeException, which the catch turns into a null completion.
                    DBKey aParentKey = args[0] as DBKey;
                    List<long> aSelectedUuid = args[1] as List<long>;
                    WordDeleteEditModel model = args[2] as WordDeleteEditModel;

                    // This path deletes through BKeyword, while the Idea work methods below use
                    // BIdea with the same argument shape.
                    AdvEditResult result = BKeyword.WordDelete(task, aParentKey, aSelectedUuid, model);


                    // Both displays are refreshed for the parent key whether or not the edit
                    // succeeded. This happens before Complate, so the views are updated by the
                    // time completion is reported.
                    Manager.MainManager.ToDisplayCenter(aParentKey);
                    Manager.MainManager.ToDisplayTree(aParentKey);
    

                    // If the business call returned null, reading Result throws, and the catch
                    // reports a null completion instead of false.
                    if (result.Result)
                    {
                        // The task is completed as successful first, and only then is the result
                        // handed to the check manager. A false result never reaches the check.
                        task.Complate(true, null, RuningManage.constHalp(95460), 0);
                        Manager.CheckManager.AdvEditResultCheck(result);
                    }
                    else
                    {
                        task.Complate(false, null, RuningManage.constHalp(95468), 0);
                    }
                }
                catch (Exception ex)
                {                    
                    // The exception is logged and then swallowed. The caller learns of it only
                    // through the null completion that follows.
                    MessageManager.Print.Error(ex);
                    task.Complate(null, null, RuningManage.constHalp(95476), 0);
                }
            }
        }


        /// <summary>
        /// 批量替换词语
        /// </summary>
        internal static void IdeaWordReplace(DBKey parentKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            // Tracking is recorded before the command is created, so it happens even when
            // CreateCommand returns null and no dialog opens. Idea edits are tracked under
            // EDataType.Keyword.
            TrackingReplace(EDataType.Keyword);
            // The handler is only registered here and runs later with the values given to
            // ShowDialog. ETaskType.Batch and the trailing true are the same for every launcher in
            // this file.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95484), new Domain.Common.TaskCommand.WorkEventHandler(IdeaWordReplaceWork), ETaskType.Batch, true);
            // A null command ends the launcher with no dialog and no message.
            if (command != null)
            {
                // All launchers in this file build the progress bar with the same three flags:
                // true, false, false.
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                // The order of these three arguments sets args[0], args[1] and args[2] in
                // IdeaWordReplaceWork. Reordering them makes the casts there return null.
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量替换词语
        /// </summary>
        private static void IdeaWordReplaceWork(Domain.Common.TaskCommand task, object[] args)
        {
            // Same flow as the other work methods, gated by its own track number, 3884.
            if (RuningManage.Track(3884))
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, RuningManage.constHalp(95500), 0);
                        return;
                    }

                    // A mismatched element becomes null here rather than throwing, and the null
                    // goes straight into BIdea.WordReplace.
                    DBKey aParentKey = args[0] as DBKey;
                    List<long> aSelectedUuid = args[1] as List<long>;
                    WordReplaceEditModel model = args[2] as WordReplaceEditModel;

                    // The selected uuids are edited under aParentKey with the replace settings in
                    // model.
                    AdvEditResult result = BIdea.WordReplace(task, aParentKey, aSelectedUuid, model);

                    // The display refresh runs on both the success and the failure path, before
                    // completion is reported.
                    Manager.MainManager.ToDisplayCenter(aParentKey);
                    Manager.MainManager.ToDisplayTree(aParentKey);

                    // A true Result completes the task as successful and then runs the check;
                    // anything else completes it as failed.
                    if (result.Result)
                    {
                        task.Complate(true, null, RuningManage.constHalp(95508), 0);
                        Manager.CheckManager.AdvEditResultCheck(result);
                    }
                    else
                    {
                        task.Complate(false, null, RuningManage.constHalp(95516), 0);
                    }
                }
                catch (Exception ex)
                {
                  
                    MessageManager.Print.Error(ex);
                    // Exceptions from the casts, the business call or the display refresh all end
                    // here with a null completion.
                    task.Complate(null, null, RuningManage.constHalp(95524), 0);
                }
            }
        }

        /// <summary>
        /// 批量添加词组
        /// </summary>
        internal static void IdeaWordInsert(DBKey parentKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            // Insert tracking for Idea also uses EDataType.Keyword, matching the replace and
            // delete launchers for the same group.
            TrackingInsert(EDataType.Keyword);
            // The command is bound to IdeaWordInsertWork, which casts args[2] to
            // WordInsertEditModel. The model passed to ShowDialog must therefore be an insert
            // model.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95532), new Domain.Common.TaskCommand.WorkEventHandler(IdeaWordInsertWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                // These arguments reach IdeaWordInsertWork as args, in this order.
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量添加词组
        /// </summary>
        private static void IdeaWordInsertWork(Domain.Common.TaskCommand task, object[] args)
        {
            // Gated by track number 3888. Otherwise it follows the same cancel, edit, refresh and
            // complete order as the replace work.
            if (RuningManage.Track(3888))
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, RuningManage.constHalp(95548), 0);
                        return;
                    }

                    DBKey aParentKey = args[0] as DBKey;
                    List<long> aSelectedUuid = args[1] as List<long>;
                    WordInsertEditModel model = args[2] as WordInsertEditModel;

                    // The insert settings come from model, and the uuid list selects which items
                    // under aParentKey are edited.
                    AdvEditResult result = BIdea.WordInsert(task, aParentKey, aSelectedUuid, model);

                    Manager.MainManager.ToDisplayCenter(aParentKey);
                    Manager.MainManager.ToDisplayTree(aParentKey);

                    // The check manager sees the result only after a successful completion.
                    if (result.Result)
                    {
                        task.Complate(true, null, RuningManage.constHalp(95556), 0);
                        Manager.CheckManager.AdvEditResultCheck(result);
                    }
                    else
                    {
                        task.Complate(false, null, RuningManage.constHalp(95564), 0);
                    }
                }
                catch (Exception ex)
                {
                    MessageManager.Print.Error(ex);
                    task.Complate(null, null, RuningManage.constHalp(95572), 0);
                }
            }
        }

        /// <summary>
        /// 批量删词
        /// </summary>
        internal static void IdeaWordDelete(DBKey parentKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            // Delete tracking for the Idea group is recorded under EDataType.Keyword.
            TrackingDelete(EDataType.Keyword);
            // The command is bound to IdeaWordDeleteWork, whose args[2] is read as
            // WordDeleteEditModel.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95580), new Domain.Common.TaskCommand.WorkEventHandler(IdeaWordDeleteWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量删词
        /// </summary>
        private static void IdeaWordDeleteWork(Domain.Common.TaskCommand task, object[] args)
        {
            // Gated by track number 3892, with the same flow as the other work methods.
            if (RuningManage.Track(3892))
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, RuningManage.constHalp(95596), 0);
                        return;
                    }

                    DBKey aParentKey = args[0] as DBKey;
                    List<long> aSelectedUuid = args[1] as List<long>;
                    WordDeleteEditModel model = args[2] as WordDeleteEditModel;

                    // The delete settings come from model; if the cast failed, model is null at this
                    // point.
                    AdvEditResult result = BIdea.WordDelete(task, aParentKey, aSelectedUuid, model);

                    // The displays are refreshed before completion whatever the delete returned.
                    Manager.MainManager.ToDisplayCenter(aParentKey);
                    Manager.MainManager.ToDisplayTree(aParentKey);

                    // Success completes as true and then checks the result; failure completes as
                    // false with no check.
                    if (result.Result)
                    {
                        task.Complate(true, null, RuningManage.constHalp(95604), 0);
                        Manager.CheckManager.AdvEditResultCheck(result);
                    }
                    else
                    {
                        task.Complate(false, null, RuningManage.constHalp(95612), 0);
                    }
                }
                catch (Exception ex)
                {
                    MessageManager.Print.Error(ex);
                    task.Complate(null, null, RuningManage.constHalp(95620), 0);
                }
            }
        }


        /// <summary>
        /// 批量替换词语
        /// </summary>
        internal static void AndroidWordReplace(DBKey parentKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            // Android launchers track their edits under EDataType.Creative rather than Keyword.
            TrackingReplace(EDataType.Creative);
            // The command is bound to AndroidWordReplaceWork, which runs later with the dialog's
            // arguments.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95628), new Domain.Common.TaskCommand.WorkEventHandler(AndroidWordReplaceWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                // Parent key, uuid list and replace model become args[0], args[1] and args[2] in
                // AndroidWordReplaceWork.
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量替换词语
        /// </summary>
        private static void AndroidWordReplaceWork(Domain.Common.TaskCommand task, object[] args)
        {
            // Gated by track number 3896. A false return leaves the task without a completion from
            // this method.
            if (RuningManage.Track(3896))
            {
                try
                {
                    if (task.IsCancel)
                    {
                        task.Complate(null, null, RuningManage.constHalp(95644), 0);
                        return;
                    }

                    DBKey aParentKey = args[0] as DBKey;
                    List<long> aSelectedUuid = args[1] as List<long>;
                    WordReplaceEditModel model = args[2] as WordReplaceEditModel;

                    // BAndroid performs the replace for this group, with the same argument shape
                    // as the BIdea and BIos calls.
                    AdvEditResult result = BAndroid.WordReplace(task, aParentKey, aSelectedUuid, model);


                    Manager.MainManager.ToDisplayCenter(aParentKey);
                    Manager.MainManager.ToDisplayTree(aParentKey);

                    // Completion follows the same three-state rule: true, then the check; false
                    // with no check.
                    if (result.Result)
                    {
                        task.Complate(true, null, RuningManage.constHalp(95652), 0);
                        Manager.CheckManager.AdvEditResultCheck(result);
                    }
                    else
                    {
                        task.Complate(false, null, RuningManage.constHalp(95660), 0);
                    }
                }
                catch (Exception ex)
                {
                    MessageManager.Print.Error(ex);
                    task.Complate(null, null, RuningManage.constHalp(95668), 0);
                }
            }
        }
       

        /// <summary>
        /// 批量添加词组
        /// </summary>
        internal static void AndroidWordInsert(DBKey parentKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            // Insert tracking for Android also uses EDataType.Creative.
            TrackingInsert(EDataType.Creative);
            // The command is bound to AndroidWordInsertWork, which expects a WordInsertEditModel
            // in args[2].
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95676), new Domain.Common.TaskCommand.WorkEventHandler(AndroidWordInsertWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量添加词组
        /// </summary>
        private static void AndroidWordInsertWork(Domain.Common.TaskCommand task, object[] args)
        {
            // The track gate is written as an early return instead of a wrapping if. It behaves
            // the same as the nested form: a false result skips everything, including Complate.
            if (!RuningManage.Track(3900))
            {
                return;
            }
            try
            {
                // The cancel check still comes before any cast or edit, as in the nested versions.
                if (task.IsCancel)
                {
                    task.Complate(null, null, RuningManage.constHalp(95692), 0);
                    return;
                }

                DBKey aParentKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordInsertEditModel model = args[2] as WordInsertEditModel;

                // BAndroid.WordInsert receives the task along with the parent key, uuid list and
                // insert model.
                AdvEditResult result = BAndroid.WordInsert(task, aParentKey, aSelectedUuid, model);

                Manager.MainManager.ToDisplayCenter(aParentKey);
                Manager.MainManager.ToDisplayTree(aParentKey);

                // On success the task completes before the result check runs. On failure only the
                // false completion is reported.
                if (result.Result)
                {
                    task.Complate(true, null, RuningManage.constHalp(95700), 0);
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, RuningManage.constHalp(95708), 0);
                }
            }
            catch (Exception ex)
            {
                MessageManager.Print.Error(ex);
                task.Complate(null, null, RuningManage.constHalp(95716), 0);
            }
        
        }

        /// <summary>
        /// 批量删词
        /// </summary>
        internal static void AndroidWordDelete(DBKey parentKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            // Android delete tracking uses EDataType.Creative.
            TrackingDelete(EDataType.Creative);
            // The command is bound to AndroidWordDeleteWork, which casts args[2] to
            // WordDeleteEditModel.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95724), new Domain.Common.TaskCommand.WorkEventHandler(AndroidWordDeleteWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量删词
        /// </summary>
        private static void AndroidWordDeleteWork(Domain.Common.TaskCommand task, object[] args)
        {
            // Gated by track number 3904, with the same order of steps as the other work methods.
            if (RuningManage.Track(3904))
            {
                try
                {

                    if (task.IsCancel)
                    {
                        task.Complate(null, null, RuningManage.constHalp(95740), 0);
                        return;
                    }

                    DBKey aParentKey = args[0] as DBKey;
                    List<long> aSelectedUuid = args[1] as List<long>;
                    WordDeleteEditModel model = args[2] as WordDeleteEditModel;

                    // BAndroid.WordDelete receives the delete settings and the selected uuids
                    // under aParentKey.
                    AdvEditResult result = BAndroid.WordDelete(task, aParentKey, aSelectedUuid, model);


                    Manager.MainManager.ToDisplayCenter(aParentKey);
                    Manager.MainManager.ToDisplayTree(aParentKey);

                    // A null result would throw here and be reported as a null completion by the
                    // catch.
                    if (result.Result)
                    {
                        task.Complate(true, null, RuningManage.constHalp(95748), 0);
                        Manager.CheckManager.AdvEditResultCheck(result);
                    }
                    else
                    {
                        task.Complate(false, null, RuningManage.constHalp(95756), 0);
                    }
                }
                catch (Exception ex)
                {
                    MessageManager.Print.Error(ex);
                    task.Complate(null, null, RuningManage.constHalp(95764), 0);
                }
            }
        }
        /// <summary>
        /// 批量替换词语
        /// </summary>
        internal static void IosWordReplace(DBKey parentKey, List<long> aSelectedUuid, WordReplaceEditModel model)
        {
            // iOS launchers track their edits under EDataType.IIndex.
            TrackingReplace(EDataType.IIndex);
            // The command is bound to IosWordReplaceWork, which reads the dialog's three arguments
            // from args.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95772), new Domain.Common.TaskCommand.WorkEventHandler(IosWordReplaceWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                // These values reach IosWordReplaceWork as args[0], args[1] and args[2], in this
                // order.
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }

        }
        /// <summary>
        /// Background work for IosWordReplace. It is gated by track number 3908 and completes with
        /// null on cancel. Otherwise it casts the parent key, uuid list and replace model from args
        /// and runs BIos.WordReplace. It then refreshes both displays and completes with true
        /// (followed by the result check), false, or null after logging an exception.
        /// </summary>
        private static void IosWordReplaceWork(Domain.Common.TaskCommand task, object[] args)
        {
            if (!RuningManage.Track(3908))
            {
                return;
            }
            try
            {
                // Cancellation is checked only here, before the arguments are read.
                if (task.IsCancel)
                {
                    task.Complate(null, null, RuningManage.constHalp(95788), 0);
                    return;
                }

                DBKey aParentKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordReplaceEditModel model = args[2] as WordReplaceEditModel;

                // BIos performs the replace for the iOS group.
                AdvEditResult result = BIos.WordReplace(task, aParentKey, aSelectedUuid, model);

                Manager.MainManager.ToDisplayCenter(aParentKey);
                Manager.MainManager.ToDisplayTree(aParentKey);

                // The result check runs only after a true completion.
                if (result.Result)
                {
                    task.Complate(true, null, RuningManage.constHalp(95796), 0);
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, RuningManage.constHalp(95804), 0);
                }
            }
            catch (Exception ex)
            {
                MessageManager.Print.Error(ex);
                task.Complate(null, null, RuningManage.constHalp(95812), 0);
            }
        }

        /// <summary>
        /// 批量添加词组
        /// </summary>
        internal static void IosWordInsert(DBKey parentKey, List<long> aSelectedUuid, WordInsertEditModel model)
        {
            // Insert tracking for iOS uses EDataType.IIndex.
            TrackingInsert(EDataType.IIndex);
            // The command is bound to IosWordInsertWork, which expects an insert model in args[2].
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95820), new Domain.Common.TaskCommand.WorkEventHandler(IosWordInsertWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// 批量添加词组
        /// </summary>
        private static void IosWordInsertWork(Domain.Common.TaskCommand task, object[] args)
        {
            // Gated by track number 3912 with an early return. No completion is reported when the
            // gate fails.
            if (!RuningManage.Track(3912))
            {
                return;
            }
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, RuningManage.constHalp(95836), 0);
                    return;
                }

                DBKey aParentKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                WordInsertEditModel model = args[2] as WordInsertEditModel;

                // BIos.WordInsert receives the task, parent key, uuid list and insert model.
                AdvEditResult result = BIos.WordInsert(task, aParentKey, aSelectedUuid, model);


                Manager.MainManager.ToDisplayCenter(aParentKey);
                Manager.MainManager.ToDisplayTree(aParentKey);

                // Success completes as true before the result check; failure completes as false
                // with no check.
                if (result.Result)
                {
                    task.Complate(true, null, RuningManage.constHalp(95844), 0);
                    Manager.CheckManager.AdvEditResultCheck(result);
                }
                else
                {
                    task.Complate(false, null, RuningManage.constHalp(95852), 0);
                }
            }
            catch (Exception ex)
            {
                MessageManager.Print.Error(ex);
                // The exception is logged before this null completion, so the caller sees neither
                // success nor failure.
                task.Complate(null, null, RuningManage.constHalp(95860), 0);
            }
        }

        /// <summary>
        /// 批量删词
        /// </summary>
        internal static void IosWordDelete(DBKey parentKey, List<long> aSelectedUuid, WordDeleteEditModel model)
        {
            // iOS delete tracking uses EDataType.IIndex and is recorded before the command exists.
            TrackingDelete(EDataType.IIndex);
            // The command is bound to IosWordDeleteWork; its args will be the parent key, uuid
            // list and delete model passed below.
            TaskCommand command = Manager.CommandManager.CreateCommand(parentKey, RuningManage.constHalp(95868), new Domain.Common.TaskCommand.WorkEventHandler(IosWordDeleteWork), ETaskType.Batch, true);
            if (command != null)
            {
                CustomControls.CustomProgressBar.TaskProgressBar t = new CustomControls.CustomProgressBar.TaskProgressBar(command, true, false, false);
                // As with every launcher here, the order of these arguments decides what the work
                // method's casts receive.
                t.ShowDialog(parentKey, aSelectedUuid, model);
            }
        }
    }
}

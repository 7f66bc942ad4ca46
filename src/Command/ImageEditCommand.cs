/*
 * Runs a set of image width and height compatibility edits, one for each target variant, each as a
 * cancellable task shown in a progress dialog. Each entry method records a tracking click and asks
 * CommandManager for a TaskCommand bound to its matching handler. If a command comes back, it
 * opens a TaskProgressBar dialog and passes an object array of the document key, the selected
 * UUIDs and the edit model. The handler reads that array back, checks for cancellation, calls its
 * variant's ImageEdit, refreshes the center view and the tree, and reports success, failure,
 * cancellation or an exception through Complate. The pairs share no state other than the three
 * tracking constants, and only a successful edit passes its result on to CheckManager.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Pro.Common;
using Editor.BLL.EditorDB;
using Privonex.Tracking;
using Privonex.Tracking.model;

namespace Editor.Application.Command
{
    /// <summary>
    /// The class has no instance state and every member is static. Each variant is a pair: an
    /// Execute method that starts the task and an OnExecute handler that does the work and receives
    /// its arguments as an object array.
    /// </summary>
    public class ImageEditCommand
    {
        /// <summary>
        /// Cast to EModuleCode inside TrackingAdd, so every variant in this class reports under
        /// this one module code.
        /// </summary>
        private const int TrackingModuleCode = 201;

        /// <summary>
        /// Passed unchanged to TrackingManager.Click for every variant, so variants are told apart
        /// in tracking only by the label built from TrackingPrefix.
        /// </summary>
        private const long TrackingClickId = 168L;

        /// <summary>
        /// Placed in front of the enum's bound text to form the tracking label. For
        /// EDataType.EditImageAliImg the label is "ImageEdit:" followed by whatever
        /// GetAttachBinderData returns for that value.
        /// </summary>
        private const string TrackingPrefix = "ImageEdit:";

        /// <summary>
        /// 埋点
        /// </summary>
        public static void TrackingAdd(EDataType eDataType)
        {
            // Builds the label by string concatenation, so a null from GetAttachBinderData leaves
            // only the prefix, because C# concatenation treats null as empty. The depth and the
            // final argument are fixed and are the same for every call.
            TrackingManager.Click((EModuleCode)TrackingModuleCode, TrackingClickId, TrackingPrefix + EnumExtensions.GetAttachBinderData(eDataType), default(EDepth), "");
        }


        #region 兼容阿里ios版图片宽高确认


        #region Android 普通方舟版 兼容阿里ios版图片宽高

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeight(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracking runs first and always runs, so the click is recorded even when
            // CreateCommand returns null and no task runs.
            TrackingAdd(EDataType.EditImageAliImg);
            #endregion

            // Binds OnExecuteAliImageWidthHeight as the task body. The handler must keep the
            // (TaskCommand, object[]) signature to fit here. The string is the task title, and the
            // task type and flag are the same in every variant.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "Android图片宽高确认", OnExecuteAliImageWidthHeight, ETaskType.COMMON_TYPE, true);

            // A null command means no dialog and no handler run. The method then returns silently,
            // with no message or return value for the caller.
            if (oTaskCommand != null)
            {
                // Wraps the command in a progress dialog. Every variant passes the same three
                // boolean flags.
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The array order is the contract with the handler: index 0 is the DBKey, 1 the
                // UUID list and 2 the model. If the order changes, the handler's as-casts yield
                // null instead of throwing.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeight(TaskCommand oTaskCommand, object[] objects)
        {


            // The whole handler body sits in this try. Any exception from argument reading, the
            // edit, the refreshes or the check ends in a logged "方法错误" completion and does not
            // escape the task.
            try
            {

                // Cancellation is checked once, before any work. After this point the handler does
                // not read IsCancel again.
                if (oTaskCommand.IsCancel)
                {
                    // A null first argument marks cancellation. Success uses true and edit failure
                    // uses false, so Complate receives one of three states.
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                // An as-cast returns null on a type mismatch instead of throwing, so a wrong array
                // element surfaces later, inside or after the edit call, not here.
                DBKey aDBKey = objects[0] as DBKey;
                // List<Int64> and the entry's List<long> are the same type, because long is the C#
                // alias for Int64.
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Passes the task itself together with the unpacked arguments. The returned
                // AdvEditResult decides the outcome below, and if it were null, reading Result
                // would throw into the catch.
                AdvEditResult aAdvEditResult = BAndroid.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // The refreshes above run before this test, so the center view and the tree are
                // redrawn after both a successful and a failed edit. Only cancellation, or an
                // exception thrown earlier, skips them.
                if (aAdvEditResult.Result)
                {
                    // Completion is reported before CheckManager runs, so the check happens after
                    // the task is already marked done.
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    // The result is not passed to CheckManager on this path, so only successful
                    // edits are checked.
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                // Logs the full exception first, because the task itself receives only the generic
                // message.
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                // Uses the same null first argument as cancellation, so only the message string
                // distinguishes an exception from a cancel.
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion




        #region IOS 普通方舟版 兼容阿里ios版图片宽高

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightIos(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // The flow is the same as the Android pair above. Only the tracking value, title,
            // handler and edit class differ.
            TrackingAdd(EDataType.EditImageAliImgIOS);
            #endregion

            // The handler named here must be this pair's own handler. Binding another variant's
            // handler would run the wrong edit class under this title.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "IOS图片宽高兼容", OnExecuteAliImageWidthHeightIos, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // Uses the same three-element order that OnExecuteAliImageWidthHeightIos reads
                // back by index.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightIos(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                // As in every handler here, a cancel seen at this point returns before any refresh
                // or edit.
                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // BIos.ImageEdit is the only call that differs from the Android handler. A change
                // to the shared steps around it has to be repeated in every handler of this class.
                AdvEditResult aAdvEditResult = BIos.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // The success test, the refresh order and the check-after-completion sequence are
                // identical to the Android handler.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                // Reports the same generic message as every other variant, so the logged exception
                // is the only place that shows which edit class failed.
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion



        #region Android 进阶 兼容阿里ios版图片宽高

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorCss(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // The tracking value is EditImageAliImgSeniorCss, which separates this variant in
            // tracking from the others that share the same click id.
            TrackingAdd(EDataType.EditImageAliImgSeniorCss);
            #endregion

            // The title "图片宽高兼容 - Android" is also used by the SeniorAndroidMulti entry, so the
            // task title alone cannot tell these two apart. Only the tracking value and the edit
            // class differ.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android", OnExecuteAliImageWidthHeightSeniorCss, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The argument array must match the order that
                // OnExecuteAliImageWidthHeightSeniorCss unpacks.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorCss(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // BSeniorCss.ImageEdit receives the same four arguments in the same order as every
                // other variant's edit call.
                AdvEditResult aAdvEditResult = BSeniorCss.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // Whichever way this branch goes, the views have already been refreshed above.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion


        #region Android 进阶 BSeniorAndroid 兼容阿里ios版图片宽高

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorAndroid(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorAndroid. The edit class and handler for this pair
            // are named to match.
            TrackingAdd(EDataType.EditImageAliImgSeniorAndroid);
            #endregion

            // The title carries the "Android进阶" suffix, which the other Android titles in this
            // class do not use.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android进阶", OnExecuteAliImageWidthHeightSeniorAndroid, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // If CreateCommand returned null, this line is never reached and the selection and
                // model are not used.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorAndroid(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                // Cancellation before the start leaves the data untouched, because the edit call
                // below is never reached.
                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Hands off to BSeniorAndroid.ImageEdit. Its result alone drives the Complate
                // outcome.
                AdvEditResult aAdvEditResult = BSeniorAndroid.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // The Result flag is read directly, so the edit call must return a non-null
                // AdvEditResult for this branch to run without falling into the catch.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion



        #region Android 进阶 BSeniorImgLink 兼容图片链接的


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorImgLink(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorImgLink. This pair calls BSeniorImgLink, whose
            // region heading refers to image links rather than the other variants' width and
            // height wording.
            TrackingAdd(EDataType.EditImageAliImgSeniorImgLink);
            #endregion

            // The title ends in "Android 图片链接", which separates it from the other Android variants
            // in any task list that shows titles.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android 图片链接", OnExecuteAliImageWidthHeightSeniorImgLink, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The dialog hands this array to the bound handler, which reads back exactly three
                // elements by position.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorImgLink(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                // On cancel the task completes with the cancellation message and nothing is
                // refreshed.
                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // The selected UUID list is passed through as received. An empty or null list
                // reaches BSeniorImgLink.ImageEdit unchanged, because this handler does no
                // checking of its own.
                AdvEditResult aAdvEditResult = BSeniorImgLink.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // As elsewhere, a successful result is checked by CheckManager only after
                // completion has been reported.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion






        #region Android 进阶 BSeniorGolden 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorGolden(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorGolden before any task exists.
            TrackingAdd(EDataType.EditImageAliImgSeniorGolden);
            #endregion

            // Binds OnExecuteAliImageWidthHeightSeniorGolden under the "Android 黄金展位" title.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android 黄金展位", OnExecuteAliImageWidthHeightSeniorGolden, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The three-element order matches the index reads in the Golden handler.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorGolden(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                // As in every handler, this single check is the only point where this method
                // itself observes a cancel.
                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Calls BSeniorGolden.ImageEdit. The refreshes that follow run whether or not this
                // edit succeeded.
                AdvEditResult aAdvEditResult = BSeniorGolden.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // A true Result leads to the success message and the follow-up check. A false
                // Result leads to the failure message with no check.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                // Any exception after the cancel check, including one raised by CheckManager, ends
                // here with the generic message.
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion





        #region Android 进阶 BSeniorAndroidMulti 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorAndroidMulti(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorAndroidMulti. This value is the only thing in
            // tracking that separates this pair from the SeniorCss pair.
            TrackingAdd(EDataType.EditImageAliImgSeniorAndroidMulti);
            #endregion

            // The title is identical to the SeniorCss title, so a user looking at the progress
            // dialog sees the same text for both.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android", OnExecuteAliImageWidthHeightSeniorAndroidMulti, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The arguments are passed in the same fixed order as every other entry, which
                // keeps this handler's index reads valid.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorAndroidMulti(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // BSeniorAndroidMulti.ImageEdit does the work. Everything around it is shared
                // boilerplate.
                AdvEditResult aAdvEditResult = BSeniorAndroidMulti.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // The outcome handling is the same as in the other handlers, so success and
                // failure messages do not name the variant.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion



        #region Android 进阶 展位图 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorBooth(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorBooth.
            TrackingAdd(EDataType.EditImageAliImgSeniorBooth);
            #endregion

            // The title ends in "Android 展位" and binds the Booth handler.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android 展位", OnExecuteAliImageWidthHeightSeniorBooth, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The DBKey at index 0 is also the key the handler later passes to both refresh
                // calls.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorBooth(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // BSeniorBooth.ImageEdit gets the task, key, selection and model. The same DBKey
                // then drives the center and tree refresh.
                AdvEditResult aAdvEditResult = BSeniorBooth.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // As elsewhere, the refreshes are already done by the time this branch runs.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion


        #region Android 进阶 BSeniorBanner 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorBanner(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorBanner.
            TrackingAdd(EDataType.EditImageAliImgSeniorBanner);
            #endregion

            // The title ends in "Android Banner" and binds the Banner handler.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android Banner", OnExecuteAliImageWidthHeightSeniorBanner, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorBanner(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Calls BSeniorBanner.ImageEdit. A thrown exception skips both refreshes, because
                // they follow this call.
                AdvEditResult aAdvEditResult = BSeniorBanner.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // A false result still leaves the refreshed views in place and only reports
                // "编辑失败".
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion


        #region Android 进阶 BSeniorBooking 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorBooking(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorBooking.
            TrackingAdd(EDataType.EditImageAliImgSeniorBooking);
            #endregion

            // The title ends in "Android 抽奖", which does not echo the Booking wording of the edit
            // class and handler names. Go by the bound handler, not the title.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android 抽奖", OnExecuteAliImageWidthHeightSeniorBooking, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorBooking(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Calls BSeniorBooking.ImageEdit with the unpacked arguments.
                AdvEditResult aAdvEditResult = BSeniorBooking.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // The outcome reporting is identical to the other handlers.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion




        #region Android 进阶 BSeniorDetail 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorDetail(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorDetail.
            TrackingAdd(EDataType.EditImageAliImgSeniorDetail);
            #endregion

            // The title ends in "Android 详情内容" and binds the Detail handler.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - Android 详情内容", OnExecuteAliImageWidthHeightSeniorDetail, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorDetail(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Calls BSeniorDetail.ImageEdit. The result flows to Complate and, on success, to
                // CheckManager.
                AdvEditResult aAdvEditResult = BSeniorDetail.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion

        #region IOS 进阶 BSeniorIos 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorDetailIos(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorIos, not a value with Detail in its name, even
            // though the method is named SeniorDetailIos. The tracking value and the edit class
            // BSeniorIos are what this pair actually uses.
            TrackingAdd(EDataType.EditImageAliImgSeniorIos);
            #endregion

            // The title ends in "IOS详情内容" and binds the SeniorDetailIos handler.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - IOS详情内容", OnExecuteAliImageWidthHeightSeniorDetailIos, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorDetailIos(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Calls BSeniorIos.ImageEdit, the same edit class named in this region's heading,
                // despite the Detail wording in the method names.
                AdvEditResult aAdvEditResult = BSeniorIos.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // Success and failure handling match the Android handlers exactly.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion



        #region IOS 进阶 BSeniorIosMulti 兼容阿里ios版图片宽高


        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        internal static void ExecuteAliImageWidthHeightSeniorIosMulti(DBKey aDBKey, List<long> aSelectedUuid, ImageEditModel aImageEditModel)
        {
            #region 埋点
            // Tracks under EditImageAliImgSeniorIosMulti, the last of the tracked variants in this
            // class.
            TrackingAdd(EDataType.EditImageAliImgSeniorIosMulti);
            #endregion

            // The title ends in "iOS多图编辑" and binds the IosMulti handler.
            TaskCommand oTaskCommand = CommandManager.CreateCommand(aDBKey, "图片宽高兼容 - iOS多图编辑", OnExecuteAliImageWidthHeightSeniorIosMulti, ETaskType.COMMON_TYPE, true);

            if (oTaskCommand != null)
            {
                Application.CustomControls.CustomProgressBar.TaskProgressBar aTaskProgressBar = new Application.CustomControls.CustomProgressBar.TaskProgressBar(oTaskCommand, true, false, false);


                // The same three-element argument order is used here as in every other entry.
                aTaskProgressBar.ShowDialog(new object[] { aDBKey, aSelectedUuid, aImageEditModel });
            }


        }

        /// <summary>
        /// 图片宽高兼容
        /// </summary>
        static void OnExecuteAliImageWidthHeightSeniorIosMulti(TaskCommand oTaskCommand, object[] objects)
        {


            try
            {

                if (oTaskCommand.IsCancel)
                {
                    oTaskCommand.Complate(null, null, "工作已取消");
                    return;
                }


                DBKey aDBKey = objects[0] as DBKey;
                List<Int64> aSelectedUuid = objects[1] as List<Int64>;
                ImageEditModel aImageEditModel = objects[2] as ImageEditModel;




                // Calls BSeniorIosMulti.ImageEdit. The shared refresh and outcome steps follow,
                // just as in the other handlers.
                AdvEditResult aAdvEditResult = BSeniorIosMulti.ImageEdit(oTaskCommand, aDBKey, aSelectedUuid, aImageEditModel);

                //刷新页面
                MainManager.ToDisplayCenter(aDBKey);
                //树
                MainManager.ToDisplayTree(aDBKey);


                // As in all handlers here, only a true Result leads to
                // CheckManager.AdvEditResultCheck.
                if (aAdvEditResult.Result)
                {
                    oTaskCommand.Complate(true, null, "编辑完成");

                    //执行查错
                    CheckManager.AdvEditResultCheck(aAdvEditResult);
                }
                else
                {
                    oTaskCommand.Complate(false, null, "编辑失败");
                }

            }
            catch (Exception ex)
            {
                // Logs the exception before the generic completion, which ends the task for this
                // last variant just as it does for the others.
                Pro.Common.VSingleton.VIns.Print.Error(ex);
                oTaskCommand.Complate(null, null, "方法错误");
            }
        }

        #endregion
        #endregion

    }
}

/*
 * Starts URL edits on the selected items of one record group, one pair of methods per target kind.
 * The internal entry logs a tracking click, asks CommandManager for an ImportWork task command
 * and, if one is returned, opens a cancellable TaskProgressBar dialog with the key, the selected
 * ids and the edit model. The private worker reads those same three values by position from its
 * args array and returns early if the command is already cancelled. Otherwise it hands the values
 * to the matching EditorDB business class's URLEdit, refreshes the center and tree displays for
 * the key, and reports the outcome through Complate. Only a successful result is passed on to
 * CheckManager.AdvEditResultCheck, and any exception is logged and reported as a null completion.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.LogPrint;
using System;
using System.Collections.Generic;
using Privonex.Tracking.model;
using Privonex.Tracking;

namespace Editor.Application.Command
{
    /// <summary>
    /// 页面编辑 - 引用到URL
    /// </summary>
    public class URLEditCommand
    {
        /// <summary>
        /// 统计点击添加
        /// </summary>
        /// <param name="eDataType"></param>
        public static void TrackingAdd(EDataType eDataType)
        {
            // Records a click under EModuleCode.CL_Add with the numeric argument 169L and a final
            // 0. The label is CodeText.CL_AddCommon with the enum's attached binder data appended,
            // and it is the only part that varies. Each URLEditTo entry is therefore told apart in
            // tracking only by the EDataType it passes, for example EDataType.PCPage for the PC
            // page entry.
            TrackingManager.Click(EModuleCode.CL_Add, 169L, CodeText.CL_AddCommon + EnumExtensions.GetAttachBinderData(eDataType), 0);
        }

        /// <summary>
        /// Entry for list pages: tracks EDataType.PCListPage, creates the command bound to
        /// WorkURLEditPCListPage and shows its progress dialog. ShowDialog gets aKey, aSelectedUuid
        /// and model in the order the worker reads them back from args, so the two places must
        /// change together.
        /// </summary>
        internal static void URLEditToPCListPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            // Tracking runs before the command is created, so the click is counted even when
            // CreateCommand returns null and no dialog opens.
            TrackingAdd(EDataType.PCListPage);
            // Wraps the worker in an explicit TaskCommand.WorkEventHandler. The later entries pass
            // the method group, which the compiler converts to the same delegate type. The caption
            // text, ETaskType.ImportWork and the final true are passed through unchanged.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditPCListPage, new TaskCommand.WorkEventHandler(WorkURLEditPCListPage), ETaskType.ImportWork, true);
            // A null command means no dialog is shown and the edit never runs; this method then
            // returns with no message of its own.
            if (taskCommand != null)
            {
                // Cancel is allowed in the dialog, while the load image and the log pane are
                // turned off.
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                // The three values passed here arrive in the worker as args[0], args[1] and
                // args[2].
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for list pages: runs BIdea.URLEdit on the selected ids, refreshes the views for
        /// the key and reports the outcome through the worker.
        /// </summary>
        private static void WorkURLEditPCListPage(TaskCommand worker, object[] args)
        {
            try
            {
                // Cancellation is checked only once, before any work. After this point only
                // URLEdit, which receives the worker, is in a position to react to it.
                if (worker.IsCancel)
                {
                    // Complate is used with three outcomes here: null for a cancel or an
                    // exception, true for success, and false for a failed result. The cancel path
                    // also skips the display refresh.
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                // An as cast yields null instead of throwing when an argument has another type. If
                // the args order changes, URLEdit receives null values rather than failing here.
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                // The edit receives the worker so it can report progress.
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BIdea.URLEdit(worker, aKey, aSelectedUuid, aModel);
                // The center and tree displays are refreshed after URLEdit returns, whatever its
                // Result. If URLEdit throws, the refresh is skipped because control jumps straight
                // to the catch.
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                // Example: a result whose Result is false leads to Complate(false, null,
                // EditorEditFailure), and AdvEditResultCheck is not called.
                if (advEditResult.Result)
                {
                    // Completion is reported before the result check, so the success message goes
                    // out first and AdvEditResultCheck then runs on the finished result.
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    // Only successful results reach this check; a failed result is reported by its
                    // message alone.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from URLEdit, the refresh calls or the result check are logged here
                // and turned into a null completion, so they do not escape the worker.
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry for PC pages: tracks EDataType.PCPage and binds WorkURLEditPCPage. The null check
        /// and dialog settings are the same as in the list-page entry.
        /// </summary>
        internal static void URLEditToPCPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.PCPage);
            // Passes the worker as a method group, which gives the same delegate as the explicit
            // construction in the list-page entry.
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditPCPage, WorkURLEditPCPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for PC pages; it follows the same cancel, edit, refresh and report steps as the
        /// list-page worker, with the edit done by BKeyword.URLEdit.
        /// </summary>
        private static void WorkURLEditPCPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                // The worker is handed on so the edit can report progress into the open dialog.
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BKeyword.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                // Success sends true and runs the result check; failure sends false; a thrown
                // exception sends null from the catch.
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.PCStationB and captioned with
        /// CodeText.WorkURLEditPCStationPage. If no command is created, nothing is shown.
        /// </summary>
        internal static void URLEditToPCStationPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.PCStationB);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditPCStationPage, WorkURLEditPCStationPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker bound by the PC station entry. Its edit goes through BAndroid.URLEdit, and the
        /// rest of the flow matches the other workers.
        /// </summary>
        private static void WorkURLEditPCStationPage(TaskCommand worker, object[] args)
        {
            try
            {
                // A command that is already cancelled completes with WorkURLEditCancel without
                // touching the data or the displays.
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BAndroid.URLEdit(worker, aKey, aSelectedUuid, aModel);
                // The refresh comes before the Result check, so the views show the edited state
                // for both successful and failed results.
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.MStationB; it binds WorkURLEditMStationPage under the caption
        /// CodeText.WorkURLEditMStationPage.
        /// </summary>
        internal static void URLEditToMStationPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.MStationB);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditMStationPage, WorkURLEditMStationPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker bound by the M station entry; its edit goes through BIos.URLEdit.
        /// </summary>
        private static void WorkURLEditMStationPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                // The values are read in the order the entry gave them to ShowDialog: key,
                // selected ids, model.
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BIos.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SublinkB; it binds WorkURLEditSublinkPage.
        /// </summary>
        internal static void URLEditToSublinkPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SublinkB);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSublinkPage, WorkURLEditSublinkPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for sublink items; its edit goes through BSublink.URLEdit.
        /// </summary>
        private static void WorkURLEditSublinkPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSublink.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                // Logging comes before Complate, so the exception is recorded even though the
                // dialog only sees the generic EditorEditException text.
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorCssPS; it binds WorkURLEditSeniorCSSPage.
        /// </summary>
        internal static void URLEditToSeniorCSSPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorCssPS);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorCSSPage, WorkURLEditSeniorCSSPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for the CSS entry; its edit goes through BSeniorCss.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorCSSPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorCss.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorAndroid; it binds WorkURLEditSeniorAndroidPage.
        /// </summary>
        internal static void URLEditToSeniorAndroidPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorAndroid);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorAndroidPage, WorkURLEditSeniorAndroidPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for the Android entry; its edit goes through BSeniorAndroid.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorAndroidPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorAndroid.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorImgLinkS; it binds WorkURLEditSeniorImgLinkPage.
        /// </summary>
        internal static void URLEditToSeniorImgLinkPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorImgLinkS);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorImgLinkPage, WorkURLEditSeniorImgLinkPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for image-link items; its edit goes through BSeniorImgLink.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorImgLinkPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorImgLink.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorGoldenC. Its caption is
        /// CodeText.WorkURLEditSeniorGolden, without the Page suffix that the other captions carry.
        /// </summary>
        internal static void URLEditToSeniorGoldenPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorGoldenC);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorGolden, WorkURLEditSeniorGoldenPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for the Golden entry; its edit goes through BSeniorGolden.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorGoldenPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorGolden.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorMultiAndroid; it binds
        /// WorkURLEditSeniorAndroidMultiPage.
        /// </summary>
        internal static void URLEditToSeniorAndroidMultiPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorMultiAndroid);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorAndroidMultiPage, WorkURLEditSeniorAndroidMultiPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for the multi Android entry; its edit goes through BSeniorAndroidMulti.URLEdit,
        /// separate from the single Android worker above.
        /// </summary>
        private static void WorkURLEditSeniorAndroidMultiPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorAndroidMulti.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorBoothTW; it binds WorkURLEditSeniorBoothPage.
        /// </summary>
        internal static void URLEditToSeniorBoothPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorBoothTW);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorBoothPage, WorkURLEditSeniorBoothPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for booth items; its edit goes through BSeniorBooth.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorBoothPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorBooth.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorBannerP; it binds WorkURLEditSeniorBannerPage.
        /// </summary>
        internal static void URLEditToSeniorBannerPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorBannerP);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorBannerPage, WorkURLEditSeniorBannerPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for banner items; its edit goes through BSeniorBanner.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorBannerPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorBanner.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorBookingP; it binds WorkURLEditSeniorBookingPage.
        /// </summary>
        internal static void URLEditToSeniorBookingPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorBookingP);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorBookingPage, WorkURLEditSeniorBookingPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for booking items; its edit goes through BSeniorBooking.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorBookingPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorBooking.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorDetailXQ; it binds WorkURLEditSeniorDetailPage.
        /// </summary>
        internal static void URLEditToSeniorDetailPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorDetailXQ);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorDetailPage, WorkURLEditSeniorDetailPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for detail items; its edit goes through BSeniorDetail.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorDetailPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorDetail.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorIosQZ; it binds WorkURLEditSeniorIosPage.
        /// </summary>
        internal static void URLEditToSeniorIosPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorIosQZ);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorIosPage, WorkURLEditSeniorIosPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for the iOS entry; its edit goes through BSeniorIos.URLEdit.
        /// </summary>
        private static void WorkURLEditSeniorIosPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorIos.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorMultiIosQZ; it binds WorkURLEditSeniorIosMultiPage.
        /// </summary>
        internal static void URLEditToSeniorIosMultiPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorMultiIosQZ);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorIosMultiPage, WorkURLEditSeniorIosMultiPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for the multi iOS entry; its edit goes through BSeniorIosMulti.URLEdit, separate
        /// from the single iOS worker above.
        /// </summary>
        private static void WorkURLEditSeniorIosMultiPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorIosMulti.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }

        /// <summary>
        /// Entry tracked as EDataType.SeniorHunterS; it binds WorkURLEditSeniorHunterPage.
        /// </summary>
        internal static void URLEditToSeniorHunterPage(DBKey aKey, List<long> aSelectedUuid, URLEditModel model)
        {
            TrackingAdd(EDataType.SeniorHunterS);
            TaskCommand taskCommand = CommandManager.CreateCommand(aKey, CodeText.WorkURLEditSeniorHunterPage, WorkURLEditSeniorHunterPage, ETaskType.ImportWork, true);
            if (taskCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(taskCommand, allowsCancel: true, showLoadImage: false, showLog: false);
                progressBar.ShowDialog(aKey, aSelectedUuid, model);
            }
        }

        /// <summary>
        /// Worker for Hunter items; its edit goes through BSeniorHunter.URLEdit, with the same
        /// cancel, refresh and report steps as the other workers.
        /// </summary>
        private static void WorkURLEditSeniorHunterPage(TaskCommand worker, object[] args)
        {
            try
            {
                if (worker.IsCancel)
                {
                    worker.Complate(null, null, CodeText.WorkURLEditCancel);
                    return;
                }
                DBKey aKey = args[0] as DBKey;
                List<long> aSelectedUuid = args[1] as List<long>;
                URLEditModel aModel = args[2] as URLEditModel;
                AdvEditResult advEditResult = global::Editor.BLL.EditorDB.BSeniorHunter.URLEdit(worker, aKey, aSelectedUuid, aModel);
                MainManager.ToDisplayCenter(aKey);
                MainManager.ToDisplayTree(aKey);
                if (advEditResult.Result)
                {
                    worker.Complate(true, null, CommonText.EditorEditSucceed);
                    // As in every worker here, the result check runs only after a true completion
                    // has been reported.
                    CheckManager.AdvEditResultCheck(advEditResult);
                }
                else
                {
                    worker.Complate(false, null, CommonText.EditorEditFailure);
                }
            }
            catch (Exception ex)
            {
                LogPrint.GetInstance().Print.Error(ex);
                worker.Complate(null, null, CommonText.EditorEditException);
            }
        }
    }
}

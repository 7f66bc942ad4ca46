using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Application.Util;
using Editor.Application.Manager;
using System.Windows;
using Editor.Application.CustomControls.CustomProgressBar;
using Pro.Common;
using Privonex.Tracking;
using Privonex.Tracking.model;
namespace Editor.Application.Command
{
    public partial class WordEditCommand
    {
		#region 埋点
		/// <summary>
		/// Tracking runs before the command is created, so a click is recorded even when no command
		/// is created and no dialog opens.
		/// </summary>
		public static void TrackingReplace(EDataType eDataType) {
			// Event 170 is tagged with the binder data of the data type, so the same replace
			// action on campaigns, groups and keywords is told apart by this suffix.
			TrackingManager.Click(EModuleCode.Editor, 170, "包含关键词-关键词替换-" + EnumExtensions.GetAttachBinderData(eDataType), Privonex.Tracking.EDepth.Form, "");
		}

		public static void TrackingInsert(EDataType eDataType) {
			// Event 171 is the insert counterpart of 170, tagged the same way by data type.
			TrackingManager.Click(EModuleCode.Editor, 171, "包含关键词-插入关键词-" + EnumExtensions.GetAttachBinderData(eDataType), Privonex.Tracking.EDepth.Form, "");
		}

		public static void TrackingDelete(EDataType eDataType) {
			// Event 172 is the delete counterpart of 170, tagged the same way by data type.
			TrackingManager.Click(EModuleCode.Editor, 172, "包含关键词-删除关键词-" + EnumExtensions.GetAttachBinderData(eDataType), Privonex.Tracking.EDepth.Form, "");
		}

		public static void TrackingCommon(EDataType eDataType) {
			// Event 173 is not called from any action method in this file.
			TrackingManager.Click(EModuleCode.Editor, 173, "包含关键词-公共-" + EnumExtensions.GetAttachBinderData(eDataType), Privonex.Tracking.EDepth.Form, "");
		}
		#endregion

		/// <summary>
        /// 关键词替换计划
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordReplacePlan(DBKey aKey, List<Int64> aSelectedUuid, WordReplaceEditModel aModel)
        {
			TrackingReplace(EDataType.Plan);
			// CreateCommand can return null, and then nothing runs and no dialog is shown.
			// WordReplacePlanWork is the body the progress dialog runs.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8304\x0014\x8012", WordReplacePlanWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                // The dialog is modal, so the caller waits here until the task has called
                // Complate.
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // The order of this array (key, selected ids, model) must match the index reads in
                // WordReplacePlanWork. A change in either place must change both.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Runs the campaign-level replace behind the progress dialog. Every path ends in exactly
        /// one Complate call: null for cancelled or thrown, false for a failed result, true for
        /// success.
        /// </summary>
        private static void WordReplacePlanWork(TaskCommand eCommand, object[] args)
        {
			try {
				// Cancellation is checked only once, before the edit starts. A cancel raised later
				// is handled only by whatever the BLL call does with eCommand.
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				// The "as" casts give null on a type mismatch. The null is not checked here, so it
				// surfaces as an exception from the BLL call or from result.Result, and the catch
				// reports it as a failure.
				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordReplaceEditModel entity = args[2] as WordReplaceEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BPlan.WordReplace(eCommand, dbKey, lstUuid, entity);
				#endregion

				// Both views are refreshed before the result is inspected, so the display also
				// reloads after a failed or partial edit.
				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					// The dialog is completed before the result check runs, so any messages from
					// the check appear after the progress state is set.
					eCommand.Complate(true, null, "操作已经成功!");
					// The result check runs only on success. A failed result is not passed to
					// CheckManager.
					CheckManager.AdvEditResultCheck(result);
				}

				else {
					// A failure reported by the result passes false, while an exception passes
					// null. Callers of Complate can tell the two apart only by that first
					// argument.
					eCommand.Complate(false, null, "关键词替换失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				// The exception is only logged. The user sees the same text as for a failed
				// result.
				eCommand.Complate(null, null, "关键词替换失败了!");
			}
        }

        /// <summary>
        /// 插入关键词计划
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordInsertPlan(DBKey aKey, List<Int64> aSelectedUuid, WordInsertEditModel aModel)
        {
			TrackingInsert(EDataType.Plan);
			// Same flow as the replace path, but the insert model goes to WordInsertPlanWork.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8010\x0c2c\x802b", WordInsertPlanWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordInsertPlanWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Campaign-level insert. It has the same cancel, refresh and completion rules as
        /// WordReplacePlanWork.
        /// </summary>
        private static void WordInsertPlanWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordInsertEditModel entity = args[2] as WordInsertEditModel;
                #region 数据修改操作
                // Any edits the BLL applied before throwing are not refreshed in the views,
                // because the catch skips the refresh.
                AdvEditResult result = Editor.BLL.EditorDB.BPlan.WordInsert(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "插入关键词失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "插入关键词失败了!");
			}
        }

        /// <summary>
        /// 删除关键词计划
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordDeletePlan(DBKey aKey, List<Int64> aSelectedUuid, WordDeleteEditModel aModel)
        {
			TrackingDelete(EDataType.Plan);
			// The delete model goes to WordDeletePlanWork.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8ce8\x8012\x8017\x800d", WordDeletePlanWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordDeletePlanWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Campaign-level delete. It has the same cancel, refresh and completion rules as
        /// WordReplacePlanWork.
        /// </summary>
        private static void WordDeletePlanWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordDeleteEditModel entity = args[2] as WordDeleteEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BPlan.WordDelete(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "删除关键词失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "删除关键词失败了!");
			}
        }

        /// <summary>
        /// 关键词替换组
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordReplaceGroup(DBKey aKey, List<Int64> aSelectedUuid, WordReplaceEditModel aModel)
        {
			TrackingReplace(EDataType.Group);
			// Group-level methods use the same argument order but call BGroup in place of BPlan.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x080c\x8033\x8003\x8033", WordReplaceGroupWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordReplaceGroupWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Group-level replace. It has the same flow as WordReplacePlanWork, with BGroup as the target.
        /// </summary>
        private static void WordReplaceGroupWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordReplaceEditModel entity = args[2] as WordReplaceEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BGroup.WordReplace(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "关键词替换失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "关键词替换失败了!");
			}
        }

        /// <summary>
        /// 插入关键词组
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordInsertGroup(DBKey aKey, List<Int64> aSelectedUuid, WordInsertEditModel aModel)
        {
			TrackingInsert(EDataType.Group);
			// The insert model goes to WordInsertGroupWork.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x801f\x082a\x8014\x802b", WordInsertGroupWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordInsertGroupWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Group-level insert. It has the same flow as WordInsertPlanWork, with BGroup as the target.
        /// </summary>
        private static void WordInsertGroupWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordInsertEditModel entity = args[2] as WordInsertEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BGroup.WordInsert(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "插入关键词失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "插入关键词失败了!");
			}
        }

        /// <summary>
        /// 删除关键词组
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordDeleteGroup(DBKey aKey, List<Int64> aSelectedUuid, WordDeleteEditModel aModel)
        {
			TrackingDelete(EDataType.Group);
			// The delete model goes to WordDeleteGroupWork.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8cf0\x001d\x8020\x8013", WordDeleteGroupWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordDeleteGroupWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Group-level delete. It has the same flow as WordDeletePlanWork, with BGroup as the target.
        /// </summary>
        private static void WordDeleteGroupWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordDeleteEditModel entity = args[2] as WordDeleteEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BGroup.WordDelete(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "删除关键词失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "删除关键词失败了!");
			}
        }

        /// <summary>
        /// 关键词替换词
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordReplaceKeyword(DBKey aKey, List<Int64> aSelectedUuid, WordReplaceEditModel aModel)
        {
			TrackingReplace(EDataType.Keyword);
			// Keyword-level methods use the same argument order but call BKeyword.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8038\x8061\x8103\x003e\x8002", WordReplaceKeywordWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordReplaceKeywordWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Keyword-level replace. It has the same flow as WordReplacePlanWork, with BKeyword as the
        /// target.
        /// </summary>
        private static void WordReplaceKeywordWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordReplaceEditModel entity = args[2] as WordReplaceEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BKeyword.WordReplace(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "关键词替换失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "关键词替换失败了!");
			}
        }

        /// <summary>
        /// 插入关键词词
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordInsertKeyword(DBKey aKey, List<Int64> aSelectedUuid, WordInsertEditModel aModel)
        {
			TrackingInsert(EDataType.Keyword);
			// The insert model goes to WordInsertKeywordWork.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8018\x8037\x8015\x0039", WordInsertKeywordWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // Array order must match the reads in WordInsertKeywordWork.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
        /// <summary>
        /// Keyword-level insert. It has the same flow as WordInsertPlanWork, with BKeyword as the
        /// target.
        /// </summary>
        private static void WordInsertKeywordWork(TaskCommand eCommand, object[] args)
        {
			try {
				if (eCommand.IsCancel) {
					eCommand.Complate(null, null, "操作已经取消!");
					return;
				}

				DBKey dbKey = args[0] as DBKey;
				List<Int64> lstUuid = args[1] as List<Int64>;
				WordInsertEditModel entity = args[2] as WordInsertEditModel;
                #region 数据修改操作
                AdvEditResult result = Editor.BLL.EditorDB.BKeyword.WordInsert(eCommand, dbKey, lstUuid, entity);
				#endregion

				MainManager.ToDisplayCenter(dbKey);
				MainManager.ToDisplayTree(dbKey);

				if (result.Result) {
					eCommand.Complate(true, null, "操作已经成功!");
					CheckManager.AdvEditResultCheck(result);
				}
				else {
					eCommand.Complate(false, null, "插入关键词失败了!");
				}
			}
			catch (Exception ex) {
				LogUtil.Error(ex);
				eCommand.Complate(null, null, "插入关键词失败了!");
			}
        }

        /// <summary>
        /// 删除关键词词
        /// </summary>
        /// <param name="aKey">dbKey</param>
        /// <param name="aSelectedUuid">选中节点</param>
        /// <param name="aModel">实体对象</param>
        internal static void WordDeleteKeyword(DBKey aKey, List<Int64> aSelectedUuid, WordDeleteEditModel aModel)
        {
			TrackingDelete(EDataType.Keyword);
			// The delete model goes to WordDeleteKeywordWork, with the same argument order as the other
			// delete paths.
			TaskCommand eCommand = CommandManager.CreateCommand(aKey, "\x8cfc\x8008\x800d\x8028", WordDeleteKeywordWork, ETaskType.Table, true);
            if (eCommand != null)
            {
                TaskProgressBar progressBar = new TaskProgressBar(eCommand, true, false, false);
                // The argument array holds the key, the selected ids and the delete model, in that
                // order.
                progressBar.ShowDialog(new object[] { aKey, aSelectedUuid, aModel });
            }
        }
    }
}

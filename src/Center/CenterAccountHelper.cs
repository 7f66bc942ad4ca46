/*
 * Coordinates the account panels of a CenterAccount control. The constructor builds an action, an
 * edit and a report helper on the control's three child panels, plus a task timer whose handler is
 * TaskAccount. ToDisplayCenter and ToClearDisplayCenter do no work themselves: they post a task
 * state, and TaskAccount later either updates the shared mDBKey and reloads the edit and report
 * panels, or clears them. mDBKey is read and written under lock(this). ToClearCenter clears at
 * once on the calling thread.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common.TaskQueue;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Operate.Report;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
namespace Editor.Application.Center
{
    /// <summary>
    /// 显示中心账户
    /// CenterAccount界面使用的辅助类
    /// </summary>
    public class CenterAccountHelper
    {
        /// <summary>
        /// 操作工具
        /// </summary>
        private AccountActionHelper mActionHelper;
        /// <summary>
        /// 编辑控制
        /// </summary>
        private AccountEditHelper mEditHelper;
        /// <summary>
        /// 报告账户
        /// </summary>
        private AccountReportHelper mReportHelper;
        /// <summary>
        /// 界面控件
        /// </summary>
        private CenterAccount mControl;
        /// <summary>
        /// 当前账户
        /// </summary>
        private DBKey mDBKey;
        /// <summary>
        /// 后台任务
        /// </summary>
        private LIFOTaskTimer mTask;

        /// <summary>
        /// Application界面上的CenterAccount控件的辅助类
        /// </summary>
        /// <param name="aControl"></param>
        public CenterAccountHelper(CenterAccount aControl)
        {
            // The control must be stored before Initialize runs, because Initialize reads its
            // ActionPanel_Account, Edit_Account and Report_Account children.
            mControl = aControl;
            Initialize();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            // If any step here throws, the error is logged and every field assigned after that
            // step stays null.
            try
            {
                // The timer runs TaskAccount for each state added through AddTask.
                mTask = new LIFOTaskTimer(TaskAccount);
                mActionHelper = new AccountActionHelper(mControl.ActionPanel_Account);
                mEditHelper = new AccountEditHelper(mControl.Edit_Account);
                mReportHelper = new AccountReportHelper(mControl.Report_Account);
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
            }
        }

        /// <summary>
        /// 显示到新闻中心账户(测试帐号)
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                // TaskAccount treats a state with a null parameter as a request to clear.
                if (mControl != null)
                {
                    mTask.AddTask(new LIFOTaskState(null));
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
            }
        }

        /// <summary>
        /// 从新闻树到新闻中心账户(测试帐号)
        /// </summary>
        /// <param name="akey"></param>
        public void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (mControl != null)
                {
                    // A null key posts the same clear request as ToClearDisplayCenter. Any other
                    // key is wrapped in a one-element object array, and TaskAccount unpacks it at
                    // index 0.
                    if (akey == null)
                    {
                        mTask.AddTask(new LIFOTaskState(null));
                    }
                    else
                    {
                        mTask.AddTask(new LIFOTaskState(new object[] { akey }));
                    }
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Unlike ToClearDisplayCenter, this clears on the caller's thread and does not go
                // through mTask.
                ToClear();
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
            }
        }

        #region 内部功能函数
        /// <summary>
        /// 清除
        /// </summary>
        private void ToClear()
        {
            try
            {
				// The lock guards only mDBKey, which is the field TaskAccount updates. The panel
				// helpers are cleared after the lock is released.
				lock (this)
				{
					mDBKey = null;
				}                
                mEditHelper.ToClear();
                mReportHelper.ToClear();
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
            }
        }
       
        /// <summary>
        /// 报告账户
        /// </summary>
        /// <param name="aReload"></param>
        public void ToLoadReportData(bool aReload = false)
        {
            mReportHelper.LoadReportData(aReload);
        }

        /// <summary>
        /// 编辑账户
        /// </summary>
        /// <param name="aKey"></param>
        public void ToLoadEditData(DBKey aKey)
        {
            mEditHelper.ToLoadData(aKey);
        }

        /// <summary>
        /// 状态改变
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aStatus"></param>
        public void ToSetStatus(DBKey aKey, EOnlineStatus aStatus)
        {
            mEditHelper.ToSetStatus(aKey, aStatus);
        }

        /// <summary>
        /// 后台处理账户
        /// </summary>
        /// <param name="aState"></param>
        private void TaskAccount(LIFOTaskState aState)
        {
            try
            {
                // A non-null parameter means a display request. A null parameter, as posted by
                // ToClearDisplayCenter or by ToDisplayCenter(null), means clear.
                if (aState != null && aState.TaskParam != null)
                {
                    // A cancelled state is dropped without touching mDBKey or the panels.
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    // If element 0 is not a DBKey, the cast yields null and mDBKey keeps its
                    // previous values.
                    DBKey aKey = ((object[])aState.TaskParam)[0] as DBKey;
                    DBKey aLoadKey;
                    lock (this)
                    {
                        // mDBKey is created on first use and again after each ToClear. After that
                        // it is updated in place: a key with Key 5 overwrites DBType and Key on
                        // the existing object and does not replace it.
                        if (mDBKey == null)
                        {
                            mDBKey = new DBKey();
                        }
                        if (aKey != null)
                        {
                            // DBType comes from GetDBType() on the incoming key, and Key is copied
                            // as it is.
                            mDBKey.DBType = aKey.GetDBType();
                            mDBKey.Key = aKey.Key;
                        }
                        aLoadKey = mDBKey;
                    }
                    // Loading runs outside the lock on the key read under it, so a ToClear
                    // meanwhile does not reach it.
                    ToLoadEditData(aLoadKey);
                    // The report reload runs after the edit reload and uses the default aReload of
                    // false.
                    ToLoadReportData();
                }
                else
                {
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    // This is the same reset that ToClearCenter performs.
                    ToClear();
                }
            }
            catch (Exception ex)
            {
				MyIoc.Instance.Print.Error(ex);
            }
        }
        #endregion

        #region 其它操作
        /// <summary>
        /// 绑定新增和删除信息
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aAddDatas"></param>
        /// <param name="aDeleteUuids"></param>
        public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
        }
        #endregion
    }
}

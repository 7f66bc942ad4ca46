/*
 * Drives the account report page: it fills the date-range combo box, reloads six report views when
 * the range changes, and sends an account report command when the refresh button is clicked.
 * LoadReportData turns the selected range into start and end dates. It then asks ToCheckRefresh
 * whether the key or either date differs from the last saved conditions, saves them, and queues
 * one thread-pool load per report view. ToClear empties the views and resets the saved conditions.
 * Both methods lock on the control, so saving conditions and clearing never interleave.
 */
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.Common;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.Report
{
    /// <summary>
    /// AccountReportHelper
    /// </summary>
    public class AccountReportHelper
    {
        /// <summary>
        /// The control whose combo box, refresh button and six report views this helper drives; it
        /// is also the lock object shared by LoadReportData and ToClear.
        /// </summary>
        AccountReport _Control = null;
        /// <summary>
        /// Key of the last load. The same object lives as long as the helper, and LoadReportData
        /// and ToClear rewrite only its Key.
        /// </summary>
        DBKey _ActionKey;
        /// <summary>
        /// Start and end of the last load. ToCheckRefresh compares only their Date parts, so the
        /// time of day never forces a reload.
        /// </summary>
        DateTime _ActionStart;
        DateTime _ActionEnd;

        #region AccountReportHelper - 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountReportHelper(AccountReport aControl)
        {
            // DBType is SQLite3 here, as in each key LoadReportData builds.
            this._ActionKey = new DBKey() { DBType = EDBType.SQLite3 };
            this._ActionStart = System.DateTime.Now;
            this._ActionEnd = System.DateTime.Now;
            this._Control = aControl;
            this.InitEvent();
        }
        #endregion

        #region InitEvent() - 初始化事件
        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvent()
        {
            try
            {
                // Items bind through their Value and Text properties; LoadReportData later casts
                // the selected item's Value to EReportDateType.
                this._Control.ComboBox_ReportDate.SelectedValuePath = "Value";
                this._Control.ComboBox_ReportDate.DisplayMemberPath = "Text";
                this._Control.ComboBox_ReportDate.ItemsSource = CommonDataSource.AccountReportDateSource;
                // The first item is selected before the SelectionChanged handler is attached, so
                // this initial selection does not start a load; a load at start needs an explicit
                // LoadReportData call.
                this._Control.ComboBox_ReportDate.SelectedIndex = 0;
                this._Control.ComboBox_ReportDate.SelectionChanged += new SelectionChangedEventHandler(ComboBox_ReportDate_SelectionChanged);
                this._Control.Button_ReportRefresh.Click += new RoutedEventHandler(Button_ReportRefresh_Click);
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region Button_ReportRefresh_Click() - 重新获取
        /// <summary>
        /// 重新获取
        /// </summary>
        void Button_ReportRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The refresh stops silently when the general check fails, when no account key is
                // current, or when the login check returns anything other than Success or
                // NeedCheckCode.
                if (Manager.CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                if (Manager.MainManager.CurrentDBKey == null)
                {
                    return;
                }
                DBKey aKey = Manager.MainManager.CurrentDBKey;

                //登录检查
                var res = BLL.Factory.AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
                if (res.ResultType != Pro.PlatformShenma.LoginResultType.Success
                    && res.ResultType != Pro.PlatformShenma.LoginResultType.NeedCheckCode)
                {
                    return;
                }

                #region - 请求获取报表数据 -
                // The request range is fixed at seven days before now up to now, whatever range
                // the combo box shows; this handler does not call LoadReportData.
                DateTime actionStart = System.DateTime.Now.AddDays(-7);
                DateTime actionEnd = System.DateTime.Now;
                Editor.Application.Command.ReportCommand.Account_Report(MyConvert.ToLong(aKey.Key), actionStart, actionEnd);
                #endregion
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region ComboBox_ReportDate_SelectionChanged() - 选中日期
        /// <summary>
        /// 选中日期
        /// </summary>
        void ComboBox_ReportDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change never forces a reload; ToCheckRefresh decides whether one
            // happens.
            this.LoadReportData(false);
        }
        #endregion

        #region LoadReportData() - 获取报表
        /// <summary>
        /// 获取报表
        /// </summary>
        public void LoadReportData(bool aReload = false)
        {
            try
            {
                //默认
                EReportDateType reportDateType = EReportDateType.LastWeek;

                //日期
                // The selection is read on the UI thread before the lock is taken, so a load from
                // a worker never holds the lock while it waits for the UI thread.
                InvokeHelper.InvokeOnCheck(this._Control, () =>
                {
                    // With nothing selected, the range stays LastWeek.
                    if (this._Control.ComboBox_ReportDate.SelectedItem != null)
                    {
                        // If the item is not a CommonControlItem, the as-cast yields null and
                        // reading Value throws; the outer catch logs it, so no load happens.
                        CommonControlItem aItem = this._Control.ComboBox_ReportDate.SelectedItem as CommonControlItem;
                        reportDateType = (EReportDateType)aItem.Value;
                    }
                }, DispatcherPriority.Normal);

                // The lock covers saving the conditions. The report loads themselves run after it
                // is released.
                lock (this._Control)
                {
                    // With no current account nothing is loaded, and the saved conditions stay as
                    // they were.
                    if (Manager.MainManager.CurrentDBKey == null)
                    {
                        return;
                    }
                    // A fresh key holding only the Key value read now is built, so the queued
                    // loads keep that value even if the current account key is replaced later.
                    DBKey aKey = new DBKey();
                    aKey.DBType = EDBType.SQLite3;
                    aKey.Key = Manager.MainManager.CurrentDBKey.Key;

                    // These defaults equal the LastWeek range and stay in force for any report
                    // type the switch does not list.
                    DateTime actionStart = System.DateTime.Now.AddDays(-7);
                    DateTime actionEnd = System.DateTime.Now.AddDays(-1);
                    switch (reportDateType)
                    {
                        case EReportDateType.Today:
                            {
                                // Today: start and end are both today's date at midnight, a
                                // one-day range.
                                actionStart = System.DateTime.Now.Date;
                                actionEnd = System.DateTime.Now.Date;
                                break;
                            }
                        case EReportDateType.Yesterday:
                            {
                                // Yesterday keeps the current time of day; ToCheckRefresh compares
                                // only the Date parts, and the loads receive the time as is.
                                actionStart = System.DateTime.Now.AddDays(-1);
                                actionEnd = System.DateTime.Now.AddDays(-1);
                                break;
                            }
                        case EReportDateType.LastWeek:
                            {
                                // LastWeek covers the seven days before today and excludes today;
                                // for example, run on the 10th it gives the 3rd to the 9th.
                                actionStart = System.DateTime.Now.AddDays(-7);
                                actionEnd = System.DateTime.Now.AddDays(-1);
                                break;
                            }
                    }

                    //检查请求条件
                    // Loading is skipped when the key and both dates match the last load, unless
                    // aReload forces it. Changing the combo box to the same range does nothing.
                    if (this.ToCheckRefresh(aKey, actionStart, actionEnd) == false && aReload == false)
                    {
                        return;
                    }

                    //保存条件
                    this._ActionKey.Key = aKey.Key;
                    this._ActionStart = actionStart;
                    this._ActionEnd = actionEnd;

                    //多线
                    // Each load takes this call's own key and dates, which a later ToClear or load
                    // does not change.
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        // The six loads run in parallel on pool threads in no set order, and this
                        // method returns without waiting for any of them.
                        this._Control.MyTotalReport.LoadDataSource(aKey, actionStart, actionEnd);
                    });
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        this._Control.MyClickReport.LoadDataSource(aKey, actionStart, actionEnd);
                    });
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        this._Control.MyCostReport.LoadDataSource(aKey, actionStart, actionEnd);
                    });
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        this._Control.MyQuerywordReport.LoadDataSource(aKey, actionStart, actionEnd);
                    });
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        this._Control.MyRegionReport.LoadDataSource(aKey, actionStart, actionEnd);
                    });
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        this._Control.MyKeywordReport.LoadDataSource(aKey, actionStart, actionEnd);
                    });
                }
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region ToClear() - 清空
        /// <summary>
        /// 清空
        /// </summary>
        public void ToClear()
        {
            try
            {
                // Taking the same lock as LoadReportData keeps a reset from interleaving with the
                // saving of new conditions.
                lock (this._Control)
                {
                    // Forgetting the key makes the next LoadReportData see a change and reload,
                    // whatever range is selected.
                    this._ActionKey.Key = null;
                    // The dates reset to now, as in the constructor.
                    this._ActionStart = System.DateTime.Now;
                    this._ActionEnd = System.DateTime.Now;

                    // The views are cleared on the calling thread while the lock is held.
                    this._Control.MyTotalReport.ClearDataSource();
                    this._Control.MyClickReport.ClearDataSource();
                    this._Control.MyCostReport.ClearDataSource();
                    this._Control.MyQuerywordReport.ClearDataSource();
                    this._Control.MyRegionReport.ClearDataSource();
                    this._Control.MyKeywordReport.ClearDataSource();
                }
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
            }
        }
        #endregion

        #region ToCheckRefresh() - 检查请求条件
        /// <summary>
        /// 检查请求条件
        /// </summary>
        private Boolean ToCheckRefresh(DBKey aKey, DateTime aStart, DateTime aEnd)
        {
            try
            {
                // Keys are compared through their ToString output, so two distinct DBKey objects
                // with equal text count as the same key.
                if (this._ActionKey.ToString() != aKey.ToString())
                {
                    return true;
                }
                // Only the Date parts count: 9:00 and 17:00 on the same day compare equal here.
                if (this._ActionStart.Date != aStart.Date)
                {
                    return true;
                }
                if (this._ActionEnd.Date != aEnd.Date)
                {
                    return true;
                }
                // False only when the key, the start date and the end date all match the saved
                // conditions.
                return false;
            }
            catch (Exception ex)
            {
                Debuger.Print.Error(ex);
                // On any error a reload is reported as needed, so a failed check never blocks
                // loading.
                return true;
            }
        }
        #endregion
    }
}

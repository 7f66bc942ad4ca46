/*
 * Shows the account name on a button and wires that button to the account management window.
 * AccountTitleHelper must be constructed with the control, and its constructor attaches the click
 * handler. ToClear and ToSetTitle pass their content changes through InvokeHelper with the control
 * as the target, at Normal priority. Every helper method catches its exceptions and logs them
 * through Print.Error instead of throwing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Pro.Common;
using System.Windows.Threading;

using Editor.Application.Manager;
using Editor.Application.Accounts;
using Editor.Domain.Common;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// 账户标题
    /// </summary>
    public partial class AccountTitle : UserControl
    {
        public AccountTitle()
        {
            InitializeComponent();
        }
    }

    public class AccountTitleHelper
    {
        AccountTitle m_Control;
        public AccountTitleHelper(AccountTitle aControl)
        {
            try
            {
                // If aControl is null, SetEvent's access fails and is logged, and the null checks
                // in ToClear and ToSetTitle then skip all later updates.
                m_Control = aControl;
                SetEvent();
            }
            catch (Exception ex)
            {
                CommonMethod.Instance().Print.Error(ex);
            }
        }
        void SetEvent()
        {
            try
            {
                 // The handler is attached once per helper, so two helpers on one control would
                 // open the window twice for each click.
                 m_Control.Button_AccountManage.Click += new RoutedEventHandler(Button_AccountManage_Click);
            }
            catch (Exception ex)
            {
                CommonMethod.Instance().Print.Error(ex);
            }
        }
        //账户管理
        void Button_AccountManage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The id returned by ToShowAccountWindow is not used here.
                long id = 0;
                MainManager.ToShowAccountWindow(out id);
            }
            catch (Exception ex)
            {
                CommonMethod.Instance().Print.Error(ex);
            }
        }
        /// <summary>
        /// 清除标题
        /// </summary>
        public void ToClear()
        {
            try
            {
                if (m_Control != null)
                {
                    // Setting an empty string clears the text but leaves the button itself in
                    // place.
                    InvokeHelper.Invoke(m_Control, () => { m_Control.Button_AccountManage.Content = ""; }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                CommonMethod.Instance().Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置账户名称
        /// </summary>
        /// <param name="aName"></param>
        public void ToSetTitle(string aName)
        {
            try
            {
                if (m_Control != null)
                {
                    InvokeHelper.Invoke(m_Control, () => { m_Control.Button_AccountManage.Content = aName; }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                CommonMethod.Instance().Print.Error(ex);
            }
        }
    }
}

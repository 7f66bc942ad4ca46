using System;
using System.Threading;
using System.Windows.Controls;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Logging;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 账户编辑
    /// </summary>
    public partial class AccountEdit : UserControl
    {
        public AccountEdit()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Shows the open account's name, status, budget, excluded IPs and regions.
    /// </summary>
    public partial class AccountEditHelper
    {
        private readonly AccountEdit _Control;
        private DBKey _Key;

        public AccountEditHelper(AccountEdit aControl)
        {
            _Control = aControl;
            InitSave();
        }

        partial void InitSave();

        public void ToClear()
        {
            // The key is dropped first, so ToSetStatus ignores later status changes for the
            // account that was shown.
            _Key = null;
            // Control updates go through InvokeHelper because ToClear is also reached from
            // ToLoadData, which may run off the UI thread.
            InvokeHelper.Invoke(_Control, () =>
            {
                _Control.Label_Name.Content = "";
                _Control.Label_Status.Content = "";
                _Control.TextBox_Budget.Text = "";
                _Control.TextBox_ExcludeIp.Text = "";
                _Control.TextBox_Regions.Text = "";
                _Control.IsEnabled = false;
            });
        }

        /// <summary>Reads the account's row and shows it; any thread.</summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                MAccount account = BAccount.GetAccount(aKey);
                // A missing account clears and disables the panel rather than leaving the previous
                // account's values on screen.
                if (account == null)
                {
                    ToClear();
                    return;
                }
                // A copy, because DBKey's properties are settable; later changes to the caller's
                // key do not alter which account ToSetStatus matches.
                _Key = new DBKey() { DBType = aKey.DBType, Key = aKey.Key };
                InvokeHelper.Invoke(_Control, () =>
                {
                    _Control.Label_Name.Content = account.Name;
                    _Control.Label_Status.Content = EnumExtensions.GetAttachBinderData(account.OnlineStatus);
                    _Control.TextBox_Budget.Text = account.Budget.ToString();
                    _Control.TextBox_ExcludeIp.Text = account.ExcludeIp;
                    _Control.TextBox_Regions.Text = account.ProvinceId;
                    _Control.IsEnabled = true;
                });
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
            }
        }

        public void ToSetStatus(DBKey aKey, EOnlineStatus aStatus)
        {
            // Keys are compared by their ToString, so a status reaches the label only for the
            // account now shown, and never before a load.
            if (_Key == null || aKey == null || _Key.ToString() != aKey.ToString())
            {
                return;
            }
            InvokeHelper.Invoke(_Control, () => _Control.Label_Status.Content = EnumExtensions.GetAttachBinderData(aStatus));
        }
    }
}

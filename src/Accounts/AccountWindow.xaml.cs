/*
 * Shows the accounts from BAccount.GetAccountList and hands the chosen or newly made account back
 * through AccountId and AccountName, closing with DialogResult true; Cancel sets it false. An
 * existing account is opened through Open, from either the button or a double-click. A new one
 * goes through Button_New_Click, which checks the text boxes before calling
 * BAccount.CreateAccount.
 */
using System;
using System.Linq;
using System.Windows;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Logging;
using Pro.ExControls.Windows;

namespace Editor.Application.Accounts
{
    /// <summary>
    /// Lists the accounts kept in the data folder; opens one, or makes a new one from an id and a name.
    /// </summary>
    public partial class AccountWindow : PopupWindow
    {
        public AccountWindow()
        {
            InitializeComponent();
            // The display text joins name and id, e.g. name "Shop" and id 42 show as "Shop (42)",
            // while Value keeps the bare name, so AccountName gets "Shop" without the id.
            ListBox_Accounts.ItemsSource = BAccount.GetAccountList()
                .Select(x => new CommonControlItem() { Id = x.ID, Text = x.Name + " (" + x.ID + ")", Value = x.Name }).ToList();
            Button_Open.Click += (s, e) => Open(ListBox_Accounts.SelectedItem as CommonControlItem);
            ListBox_Accounts.MouseDoubleClick += (s, e) => Open(ListBox_Accounts.SelectedItem as CommonControlItem);
            Button_New.Click += Button_New_Click;
            Button_Cancel.Click += (s, e) => DialogResult = false;
        }

        /// <summary>The chosen account's id.</summary>
        public long AccountId { get; private set; }

        public string AccountName { get; private set; }

        private void Open(CommonControlItem aItem)
        {
            if (aItem == null)
            {
                MessageDialog.Show("请选择账户。");
                return;
            }
            AccountId = aItem.Id;
            AccountName = aItem.Value as string;
            DialogResult = true;
        }

        private void Button_New_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                long id;
                string name = TextBox_Name.Text.Trim();
                // An id that does not parse or is not above zero, such as "abc", "0" or "-3", is
                // refused, as is a name that is empty after trimming; " 12 " is taken as 12.
                if (!long.TryParse(TextBox_Id.Text.Trim(), out id) || id <= 0 || name.Length == 0)
                {
                    MessageDialog.Show("请输入账户ID和名称。");
                    return;
                }
                // A false result shows the notice and leaves the window open with AccountId and
                // AccountName unchanged.
                if (!BAccount.CreateAccount(id, name))
                {
                    MessageDialog.Show("账户已存在，请从列表中打开。");
                    return;
                }
                AccountId = id;
                AccountName = name;
                DialogResult = true;
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
                MessageDialog.Show(ex.Message);
            }
        }
    }
}

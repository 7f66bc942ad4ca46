using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.Logging;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// 账户操作
    /// </summary>
    public partial class AccountAction : UserControl
    {
        public AccountAction()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Puts the account-wide commands on the account panel; each command family adds its buttons
    /// in its own part of this class.
    /// </summary>
    public partial class AccountActionHelper
    {
        private readonly AccountAction _Control;

        public AccountActionHelper(AccountAction aControl)
        {
            _Control = aControl;
            AddRestoreActions();
            AddExportImportActions();
            AddUploadCheckActions();
        }

        partial void AddRestoreActions();

        partial void AddExportImportActions();

        partial void AddUploadCheckActions();

        /// <summary>A button that runs with the open account; nothing happens while none is open.</summary>
        private void AddAction(string aCaption, Action<DBKey> aAction)
        {
            var button = new Button { Content = aCaption, Margin = new Thickness(2), Padding = new Thickness(6, 1, 6, 1) };
            button.Click += (s, e) =>
            {
                try
                {
                    if (CheckManager.AccountEmptyCheck())
                    {
                        aAction(MainManager.CurrentDBKey);
                    }
                }
                catch (Exception ex)
                {
                    EditorLog.Print.Error(ex);
                }
            };
            _Control.ActionBar.Children.Add(button);
        }
    }
}

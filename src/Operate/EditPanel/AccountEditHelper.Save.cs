using System;
using System.Globalization;
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Logging;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>The save button of the account panel: each changed field goes through EditCommand.Account_Edit.</summary>
    public partial class AccountEditHelper
    {
        partial void InitSave()
        {
            _Control.Button_Save.Click += (s, e) => Save();
        }

        private void Save()
        {
            try
            {
                // Local copy, so reading the row and every edit below use the same key even if the
                // panel is cleared meanwhile.
                DBKey key = _Key;
                MAccount account = key == null ? null : BAccount.GetAccount(key);
                if (account == null)
                {
                    return;
                }
                double budget;
                // The budget parses in the user's culture, e.g. "1,5" is 1.5 where the comma is
                // the decimal mark. If parsing fails, nothing is saved.
                if (!double.TryParse(_Control.TextBox_Budget.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out budget))
                {
                    MessageDialog.Show("预算须为数字");
                    return;
                }
                string excludeIps = _Control.TextBox_ExcludeIp.Text.Trim();
                string regions = _Control.TextBox_Regions.Text.Trim();
                // Only changed fields are sent. A stored null compares as empty, so an empty box
                // over a null saves nothing.
                if (budget != account.Budget)
                {
                    EditCommand.Account_Edit(key, DBColumnName.MAccount.Budget, budget);
                }
                if (excludeIps != (account.ExcludeIp ?? string.Empty))
                {
                    EditCommand.Account_Edit(key, DBColumnName.MAccount.ExcludeIp, excludeIps);
                }
                if (regions != (account.ProvinceId ?? string.Empty))
                {
                    EditCommand.Account_Edit(key, DBColumnName.MAccount.ProvinceId, regions);
                }
                // Reload so the panel shows what was stored.
                ToLoadData(key);
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
            }
        }
    }
}

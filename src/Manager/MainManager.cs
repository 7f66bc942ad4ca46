using System.Collections.Generic;
using Editor.Application.Accounts;
using Editor.Application.Center;
using Editor.Application.Command;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.Application.MainWindow;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Manager
{
    /// <summary>
    /// Holds the main window's parts and does what the commands and panels ask of them: the open
    /// account, the tree and the centre.
    /// </summary>
    public static class MainManager
    {
        private static EditorWindow _Window;
        private static AccountTitleHelper _TitleHelper;
        private static CenterAccountHelper _AccountHelper;
        private static EDataType _ParentType = EDataType.Account;
        private static long _ParentUuid = -1L;

        /// <summary>The account that is open now; null when none is.</summary>
        public static DBKey CurrentDBKey { get; set; }

        public static void Initialize(EditorWindow aWindow)
        {
            _Window = aWindow;
            _TitleHelper = new AccountTitleHelper(aWindow.Title_Account);
            _AccountHelper = new CenterAccountHelper(aWindow.Grid_Center.AccountPanel);
            aWindow.Tree_Account.NodeSelected += Tree_NodeSelected;
            aWindow.Grid_Center.DateFrame_ReportRange.DateChanged += (s, e) => ToEditorReport(false);
            aWindow.Grid_Center.Button_ReportRefresh.Click += (s, e) => ToEditorReport(true);
        }

        /// <summary>
        /// Gets the editor report of the chosen range for the open account (again, when forced) and
        /// shows its figures in the centre.
        /// </summary>
        private static void ToEditorReport(bool aForce)
        {
            CenterList.ReportStart = _Window.Grid_Center.DateFrame_ReportRange.StartDate;
            CenterList.ReportEnd = _Window.Grid_Center.DateFrame_ReportRange.EndDate;
            if (CurrentDBKey != null)
            {
                ReportCommand.Editor_Report(CurrentDBKey, CenterList.ReportStart, CenterList.ReportEnd, aForce);
            }
        }

        /// <summary>
        /// Opens the account window; on a choice, opens that account in the title, tree and centre.
        /// </summary>
        public static bool ToShowAccountWindow(out long aAccountId)
        {
            aAccountId = 0;
            var window = new AccountWindow() { Owner = _Window };
            if (window.ShowDialog() != true)
            {
                return false;
            }
            aAccountId = window.AccountId;
            CurrentDBKey = new DBKey() { DBType = EDBType.SQLite3, Key = aAccountId.ToString() };
            MainModel.DBMeta.OM.Key = CurrentDBKey;
            _ParentType = EDataType.Account;
            _ParentUuid = -1L;
            _TitleHelper.ToSetTitle(window.AccountName);
            ToDisplayTree(CurrentDBKey);
            ToDisplayCenter(CurrentDBKey);
            return true;
        }

        /// <summary>
        /// Shows the account's rows in every centre tab, under the chosen tree node. Any thread.
        /// </summary>
        public static void ToDisplayCenter(DBKey aKey)
        {
            _AccountHelper.ToDisplayCenter(aKey);
            foreach (CenterList list in _Window.Grid_Center.Lists)
            {
                list.ToLoad(aKey, _ParentType, _ParentUuid);
            }
        }

        /// <summary>Reloads the account tree. Any thread.</summary>
        public static void ToDisplayTree(DBKey aKey)
        {
            if (aKey == null)
            {
                _Window.Dispatcher.Invoke(_Window.Tree_Account.ClearNodes);
                return;
            }
            _Window.Dispatcher.Invoke(() => _Window.Tree_Account.ToLoad(new TreeViewSearchTask() { Key = aKey }));
        }

        public static void ToAccountLoadReportData(DBKey aKey, bool aReload)
        {
            _AccountHelper.ToLoadReportData(aReload);
        }

        public static IEnumerable<TreeViewNode> GetTreePlanNodes()
        {
            return _Window.Tree_Account.GetNodes(EDataType.Plan);
        }

        private static void Tree_NodeSelected(TreeViewNode aNode)
        {
            if (aNode == null || aNode.Data.ItemType == EDataType.Account)
            {
                _ParentType = EDataType.Account;
                _ParentUuid = -1L;
            }
            else
            {
                _ParentType = aNode.Data.ItemType;
                _ParentUuid = aNode.Data.UUID;
            }
            ToDisplayCenter(CurrentDBKey);
        }
    }
}

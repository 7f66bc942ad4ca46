/*
 * Lists the deleted rows of one kind of item and restores the chosen ones. The grid is filled from
 * the reader delegate when the window loads and again after each restore. Restoring takes the
 * first column of each selected row as a long UUID. It passes that list through
 * CheckManager.SelectCheck and, if the check passes, hands it to the restore delegate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Manager;
using Editor.Domain.Logging;
using Pro.ExControls.Windows;

namespace Editor.Application.Center.Dialogs
{
    /// <summary>The recycle bin of one kind of item: its deleted rows, and the restore of the selected ones.</summary>
    public class RecycleBinWindow : PopupWindow
    {
        private readonly Func<DataTable> _Reader;
        private readonly Action<List<long>> _Restore;
        /// <summary>
        /// Columns are generated from whatever DataTable the reader returns, so their order follows
        /// the reader. Extended selection lets several rows be restored in one click.
        /// </summary>
        private readonly DataGrid _Grid = new DataGrid { AutoGenerateColumns = true, IsReadOnly = true, SelectionMode = DataGridSelectionMode.Extended, CanUserAddRows = false };

        /// <param name="aReader">Reads the deleted rows, the UUID first.</param>
        /// <param name="aRestore">Restores the rows of the UUIDs (and refreshes the centre).</param>
        public RecycleBinWindow(string aTitle, Func<DataTable> aReader, Action<List<long>> aRestore)
        {
            Title = aTitle;
            _Reader = aReader;
            _Restore = aRestore;
            var restore = new Button { Content = "还原所选", Margin = new Thickness(2), Padding = new Thickness(6, 1, 6, 1), HorizontalAlignment = HorizontalAlignment.Left };
            restore.Click += (s, e) => RestoreSelected();
            var panel = new DockPanel();
            DockPanel.SetDock(restore, Dock.Top);
            panel.Children.Add(restore);
            panel.Children.Add(_Grid);
            Content = panel;
            // The rows are read on Loaded rather than in the constructor, so the reader runs only
            // once the window is being shown.
            Loaded += (s, e) => Reload();
        }

        private void Reload()
        {
            try
            {
                // If the reader throws, the error is logged and the grid keeps whatever rows it
                // had, which is nothing on the first load.
                _Grid.ItemsSource = _Reader().DefaultView;
            }
            catch (Exception ex)
            {
                EditorLog.Print.Error(ex);
            }
        }

        private void RestoreSelected()
        {
            // The UUID is taken from column 0, so the reader must put it first. For example,
            // selecting rows whose first cells are 17 and 42 gives a list holding 17 and 42.
            List<long> uuids = _Grid.SelectedItems.OfType<DataRowView>().Select(x => Convert.ToInt64(x.Row[0])).ToList();
            if (!CheckManager.SelectCheck(uuids))
            {
                return;
            }
            _Restore(uuids);
            // Reading again after the restore drops the restored rows from the grid.
            Reload();
        }
    }
}
